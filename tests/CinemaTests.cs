/*
 * Tests the cinema level and the popcorn mini-game by building objects with the Scene helper,
 * running time in steps and faking drags, touches and clicks, then checking states, sounds and
 * timings.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CinemaTests
{
    [Fact]
    public void TwoPartsOnEachSideStartTheMovie()
    {
        Scene.New();
        var c = Scene.Add<CinemaScene>("C");
        c.glassesGame = Scene.Go("G", c.gameObject);
        var m = Scene.Add<MovieScene>("M", c.gameObject, false);
        m.movieLight = Scene.Go("L", c.movie = m.gameObject, false);
        var fx = Scene.Go("X", c.gameObject, false);
        var ps = Enumerable.Range(1, 4).Select(i =>
        {
            var p = Scene.Add<GlassesParts>("Part" + i, c.glassesGame);
            p.taskCompleteParticle = fx;
            var r = Scene.Add<TransitionRotate>("S", c.gameObject);
            // Both the new Image's enabled and runOnStart are set false, so each target starts
            // hidden and unrotated; the last assertion expects it enabled with z at 1, taken from
            // to.
            r.runOnStart = r.gameObject.AddComponent<Image>().enabled = false;
            r.to = Vector3.one;
            p.itemToCollideWith = r.gameObject;
            return p;
        }).ToArray();
        Scene.Run(.02f);
        Scene.Drag(ps[0].gameObject, new Vector3(5, 7));
        Scene.Touch(ps[3].gameObject, fx);
        foreach (var p in ps)
        {
            Assert.False(m.gameObject.activeSelf);
            Scene.Touch(p.gameObject, p.itemToCollideWith);
        }
        Assert.Equal((7f, true, "sparkles", 2, 2, false), (ps[0].transform.position.y, fx.activeSelf, Scene.LastClip.name, c.glassBlueSide, c.glassRedSide, c.glassesGame.activeSelf));
        Scene.Run(.1f);
        Assert.False(fx.activeSelf);
        // With the runs before, the light is still off 2.9 s after the last part and on by 3.1 s.
        Scene.Run(2.8f);
        Assert.False(m.movieLight.activeSelf);
        Scene.Run(.2f);
        Assert.True(m.movieLight.activeSelf);
        // By now each part compares equal to null, while its target is shown and rotated to z 1.
        Assert.All(ps, p => Assert.Equal((true, true, 1f), (p == null, p.itemToCollideWith.GetComponent<Image>().enabled, p.itemToCollideWith.transform.localEulerAngles.z)));
    }

    [Fact]
    public void TenBlastsEndThePopcorn()
    {
        Scene.New();
        var g = Scene.Add<PopCornMiniGame>("P");
        g.corn1 = g.corn2 = PlayerLoop.Prefab(Scene.Add<PopCorn>("A").gameObject);
        var s = (g.spawnPoints = new[] { Scene.Go("S", g.gameObject).transform })[0];
        (g.progressBar = Scene.Add<Image>("I")).fillAmount = 0;
        for (int i = 0; i < 10; i++)
        {
            Scene.Run(4);
            var c = s.GetChild(0).gameObject;
            ExecuteEvents.Execute<IPointerClickHandler>(c, (h, e) => h.OnPointerClick(e));
            Scene.Run(.02f);
            Assert.Equal((true, "popCorn"), (c == null, Scene.LastClip.name));
        }
        // The count is kept to show below that nothing more spawns after the tenth blast, though
        // the runs that follow span 9.9 s.
        int n = s.childCount;
        Assert.Equal(1, g.progressBar.fillAmount, 3);
        // The game is still on 0.9 s after the last blast and off by 9.9 s.
        Scene.Run(.9f);
        Assert.True(g.gameObject.activeSelf);
        Scene.Run(9);
        Assert.Equal((n, false), (s.childCount, g.gameObject.activeSelf));
    }
}
