using UnityEngine;

/// <summary>
/// Shared base of TransitionMove, TransitionRotate and TransitionScale: eases one Vector3 of the
/// transform from `from` to `to` each frame while enabled, ending exactly on the end value.
/// </summary>
public abstract class TransformTween : BaseTween
{
    public Vector3 from, to;
    public float duration = 1.0f;
    public float delay;
    public EaseType easing;
    public bool runOnStart = true;

    bool isRunning_;
    float t_;
    int dir_ = 1;

    protected abstract Vector3 value { get; set; }

    void Start()
    {
        if (runOnStart) playForward();
    }

    void Update()
    {
        if (isRunning_ == false) return;

        // dir_ is -1 in reverse, so t_ runs down from the duration to 0.
        t_ += Time.deltaTime * dir_;
        value = Easing.changeVector3(from, to, t_, duration, easing);
        if ((dir_ == 1 && t_ >= duration) || (dir_ == -1 && t_ <= 0))
        {
            value = dir_ == 1 ? to : from;
            isRunning_ = false;
        }
    }

    void delayStart()
    {
        isRunning_ = true;
    }

    public void playForward()
    {
        start(1);
    }

    public void playReverse()
    {
        start(-1);
    }

    void start(int dir)
    {
        dir_ = dir;
        t_ = dir == 1 ? 0 : duration;
        isRunning_ = delay <= 0.0f;
        if (!isRunning_) Invoke("delayStart", delay);
    }
}
