/// <summary>
/// The easing functions that Easing handles.
/// </summary>
public enum EaseType
{
    Linear,
    EaseInQuad,
    EaseOutQuad
}
