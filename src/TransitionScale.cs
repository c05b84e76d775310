using UnityEngine;

/// <summary>
/// Tweens the local scale.
/// </summary>
public class TransitionScale : TransformTween
{
    protected override Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }
}
