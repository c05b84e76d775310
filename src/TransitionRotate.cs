using UnityEngine;

/// <summary>
/// Tweens the local angles.
/// </summary>
public class TransitionRotate : TransformTween
{
    protected override Vector3 value
    {
        get { return transform.localEulerAngles; }
        set { transform.localEulerAngles = value; }
    }
}
