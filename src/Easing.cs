/*
 * Turns an elapsed time into a value between two endpoints. changeValue, changeVector2 and
 * changeVector3 work out the change c = to - from for each component and pick Linear, EaseInQuad
 * or EaseOutQuad by EaseType. Those three functions share the (t, b, c, d) form: time, start
 * value, change and duration. TransitionAlpha calls changeValue every frame with its running time.
 */
using UnityEngine;

public static class Easing
{
    //Dynamic Approach

	public static float changeValue(float from, float to, float t, float d, EaseType type)
    {
        // At t = 0 each curve gives from, and at t = d each gives from + c, so c is the whole
        // distance to travel.
        float c = to - from;

        if(type == EaseType.Linear)
        {
            return Linear(t, from, c, d);
        }
        else if(type == EaseType.EaseInQuad)
        {
            return EaseInQuad(t, from, c, d);
        }
        else if(type == EaseType.EaseOutQuad)
        {
            return EaseOutQuad(t, from, c, d);
        }

        return 0.0f;
    }

    public static Vector2 changeVector2(Vector2 from, Vector2 to, float t, float d, EaseType type)
    {
        float cX = to.x - from.x;
        // Each axis is eased on its own, with the same curve and time, so the vector stays on the
        // straight line between from and to only when the curve is Linear.
        float cY = to.y - from.y;

        float resultX, resultY;

        if(type == EaseType.Linear)
        {
            resultX = Linear(t, from.x, cX, d);
            resultY = Linear(t, from.y, cY, d);
        }
        else if(type == EaseType.EaseInQuad)
        {
            resultX = EaseInQuad(t, from.x, cX, d);
            resultY = EaseInQuad(t, from.y, cY, d);
        }
        else if(type == EaseType.EaseOutQuad)
        {
            resultX = EaseOutQuad(t, from.x, cX, d);
            resultY = EaseOutQuad(t, from.y, cY, d);
        }
        else
        {
            resultX = 0.0f;
            resultY = 0.0f;
        }

        return new Vector2(resultX, resultY);
    }

    public static Vector3 changeVector3(Vector3 from, Vector3 to, float t, float d, EaseType type)
    {
        float cX = to.x - from.x;
        float cY = to.y - from.y;
        float cZ = to.z - from.z;

        float resultX, resultY, resultZ;

        if(type == EaseType.Linear)
        {
            resultX = Linear(t, from.x, cX, d);
            resultY = Linear(t, from.y, cY, d);
			resultZ = Linear(t, from.z, cZ, d);
        }
        else if(type == EaseType.EaseInQuad)
        {
            resultX = EaseInQuad(t, from.x, cX, d);
            resultY = EaseInQuad(t, from.y, cY, d);
			resultZ = EaseInQuad(t, from.z, cZ, d);
        }
        else if(type == EaseType.EaseOutQuad)
        {
			resultX = EaseOutQuad(t, from.x, cX, d);
            resultY = EaseOutQuad(t, from.y, cY, d);
			resultZ = EaseOutQuad(t, from.z, cZ, d);
        }
        else
        {
            resultX = 0.0f;
            resultY = 0.0f;
			resultZ = 0.0f;
        }

        return new Vector3(resultX, resultY, resultZ);
    }



    //Easing Functions

    /// <summary>
    /// Linear easing function.
    /// </summary>
    /// <param name="t">time = Current time in seconds.</param>
    /// <param name="b">b = Beginning value.</param>
    /// <param name="c">c = Change in value needed.</param>
    /// <param name="d">d = Full run time of the animation.</param>
    public static float Linear(float t, float b, float c, float d)
	{
		// Example: t = 0.5, b = 2, c = 4, d = 1 gives 4 * 0.5 / 1 + 2 = 4, halfway. d must be
		// nonzero.
		return c*t/d + b;
	}

	public static float EaseInQuad(float t, float b, float c, float d)
	{
		// Turns t into a fraction of the duration, from 0 to 1, before squaring.
		t /= d;

		// Example: at t = 0.5 the result is b + 0.25c, so the value moves slowly at first and
		// speeds up.
		return c*t*t + b;
	}

	public static float EaseOutQuad(float t, float b, float c, float d)
	{
		t /= d;

		// Expands to c(2t - t^2). At t = 0.5 this is b + 0.75c and at t = 1 it is b + c, so the
		// value starts fast and slows down.
		return -c*t*(t-2) + b;
	}
}
