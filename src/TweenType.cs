/// <summary>
/// What a tween does on reaching its end: stop, start again, or turn back.
/// </summary>
public enum TweenType
{
    Once,
    Loop,
    PingPong
}
