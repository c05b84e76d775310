/*
 * Checks the easing functions at half time and the tween components over simulated time:
 * TransitionAlpha on each target kind with delay, reverse, loop and ping-pong, the three transform
 * tweens, and SpriteAnimation frame timing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TweenTests
{
    [Theory]
    [InlineData(EaseType.Linear, .5f)]
    [InlineData(EaseType.EaseInQuad, .25f)]
    [InlineData(EaseType.EaseOutQuad, .75f)]
    [InlineData((EaseType)3, -1)]
    public void EasingAtHalfTime(EaseType e, float k)
    {
        // V(b, c) is start plus eased fraction times change; negative k marks the ease type
        // expected to give 0. Time 1 of 2 from 2 to 12: linear 2 + .5 × 10 = 7, EaseInQuad 4.5,
        // EaseOutQuad 9.5.
        float V(float b, float c) { return k < 0 ? 0 : b + k * c; }
        Assert.Equal(V(2, 10), Easing.changeValue(2, 12, 1, 2, e));
        Assert.Equal(new Vector2(V(2, 10), V(4, 20)), Easing.changeVector2(new Vector2(2, 4), new Vector2(12, 24), 1, 2, e));
        Assert.Equal(new Vector3(V(2, 10), V(4, 20), V(6, 30)), Easing.changeVector3(new Vector3(2, 4, 6), new Vector3(12, 24, 36), 1, 2, e));
    }

    static TransitionAlpha Alpha(TweenType type = TweenType.Once)
    {
        Scene.New();
        var a = Scene.Add<Image>("I").gameObject.AddComponent<TransitionAlpha>();
        a.to = .3f;
        a.type = type;
        // oneTime false keeps a finished tween on its object; a later test sets it true and
        // expects the component gone.
        a.oneTime = false;
        return a;
    }

    static float A(TransitionAlpha a) { return a.GetComponent<Image>().color.a; }

    [Fact]
    public void AlphaOnceWaitsTheDelayEndsOnToThenReverses()
    {
        var a = Alpha();
        a.delay = .5f;
        int n = 0;
        a.completeAction.AddListener(() => n++);
        Scene.Run(.5f);
        Assert.Equal(1f, A(a));
        // Still 1 at 0.5 s because of the delay, 0.3 by 1.6 s with one completion. Reverse waits
        // the delay again, so after 0.8 s only 0.3 s of fade has run: .3 + .3 × .7 ≈ .5.
        Scene.Run(1.1f);
        Assert.Equal((.3f, 1), (A(a), n));
        a.playReverse();
        Scene.Run(.8f);
        Assert.Equal(.5, A(a), 1);
        Scene.Run(.8f);
        Assert.Equal((1f, 1), (A(a), n));
    }

    [Theory]
    [InlineData(TweenType.Loop, .86f)]
    [InlineData(TweenType.PingPong, .44f)]
    public void AlphaStartsAgainUntilOneTimeRemovesIt(TweenType type, float at)
    {
        var a = Alpha(type);
        Scene.Run(1.2f);
        // 0.2 s into the second run, Loop restarts from 1, giving 1 − .2 × .7 = .86, and PingPong
        // returns from .3, giving .3 + .2 × .7 = .44.
        Assert.Equal(at, A(a), 1);
        int n = 0;
        a.completeAction.AddListener(() => n++);
        a.playReverse();
        Scene.Run(1.2f);
        Assert.Equal(1, n);
        a.oneTime = true;
        // With oneTime set, the next completion destroys the component, and Unity's bool
        // conversion makes the destroyed reference false.
        Scene.Run(1);
        Assert.False(a);
    }

    [Fact]
    public void AlphaReachesEachTargetKind()
    {
        Scene.New();
        var i = Scene.Add<Image>("I");
        var s = Scene.Add<SpriteRenderer>("S");
        var t = Scene.Add<Text>("T");
        var g = Scene.Add<CanvasGroup>("G");
        foreach (var c in new Component[] { i, s, t, g }) c.gameObject.AddComponent<TransitionAlpha>().to = .3f;
        Scene.Run(1.1f);
        Assert.Equal(new[] { .3f, .3f, .3f, .3f }, new[] { i.color.a, s.color.a, t.color.a, g.alpha });
    }

    static Vector3[] Values(TransformTween[] w)
    {
        return new[] { w[0].transform.localPosition, w[1].transform.localEulerAngles, w[2].transform.localScale };
    }

    [Fact]
    public void TransformTweensPlayBackAndForthOnlyWhenEnabled()
    {
        Scene.New();
        Vector3 f = new Vector3(1, 2, 3), to = new Vector3(4, 5, 6);
        var w = new TransformTween[] { Scene.Add<TransitionMove>("M"), Scene.Add<TransitionRotate>("R"), Scene.Add<TransitionScale>("S") };
        foreach (var x in w) { x.from = f; x.to = to; x.easing = EaseType.EaseOutQuad; }
        // EaseOutQuad halfway from 1 to 4 gives 1 + .75 × 3 = 3.25 on each x; another 0.6 s
        // finishes the run.
        void Half() { Scene.Run(.5f); Assert.All(Values(w), v => Assert.Equal(3.25, v.x, 2)); Scene.Run(.6f); }
        Half();
        Assert.Equal(new[] { to, to, to }, Values(w));
        foreach (var x in w) x.playReverse();
        Half();
        Assert.Equal(new[] { f, f, f }, Values(w));
        // Without a new play nothing moves: the move tween keeps the position set by hand, and the
        // disabled rotate ignores playForward.
        w[1].enabled = false;
        w[1].playForward();
        w[0].transform.localPosition = to;
        Scene.Run(1.1f);
        Assert.Equal(new[] { to, f, f }, Values(w));
    }

    [Fact]
    public void SpriteAnimationShowsEachSpriteForItsTimeThenLoops()
    {
        Scene.New();
        var a = Scene.Add<SpriteAnimation>("A");
        a.image = a.gameObject.AddComponent<Image>();
        a.sprites = new[] { new Sprite("a"), new Sprite("b") };
        a.animationSpeed = .5f;
        a.isLoop = true;
        var seen = "";
        Scene.Run(.1f);
        // Sampling at 0.1 s and every 0.5 s after lands inside each half-second slot, reading a,
        // b, a, b as the loop wraps.
        for (int i = 0; i < 4; i++, Scene.Run(.5f)) seen += a.image.sprite.name;
        Assert.Equal("abab", seen);
    }
}
