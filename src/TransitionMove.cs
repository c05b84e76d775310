using UnityEngine;

/// <summary>
/// Tweens the local position.
/// </summary>
public class TransitionMove : TransformTween
{
    protected override Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }
}
