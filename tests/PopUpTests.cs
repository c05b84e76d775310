/*
 * Tests the start pop-up: Open builds the level screens, registers each with its game state,
 * pushes the map, the level and the pop-up onto the menus and returns the pop-up on top; the tests
 * check its content, what closing it does over each level, and the school chat's timeline.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;

public class PopUpTests
{
    static StartPopUP Open(State level)
    {
        Scene.New();
        var w = Scene.Add<Weeping>("W");
        w.lockButton = Scene.Go("K", w.gameObject);
        Scene.Screen(w, State.Weeping);
        Scene.Screen(Scene.Add<LockerScene>("L"), State.LockerScene);
        var c = Scene.Add<TalkingController>("C");
        c.talkingInSchoolConversation = Enumerable.Range(0, 5).Select(i =>
        {
            var b = Scene.Add<Image>("B", c.gameObject, false).gameObject;
            var s = b.AddComponent<TransitionScale>();
            // Both the scale and the alpha transitions of each bubble wait to be started.
            s.runOnStart = b.AddComponent<TransitionAlpha>().runOnStart = false;
            s.to = new Vector3(2, 2);
            return b;
        }).ToArray();
        var a = Scene.Add<AnnaCatcherMiniGame>("A");
        a.playArea = Scene.Go("P", a.gameObject, false);
        Scene.Screen(a, State.AnnaCatcher);
        var p = Scene.Add<StartPopUP>("U");
        p.bg = Scene.Add<Image>("B", p.gameObject);
        var m = p.bg.gameObject.AddComponent<TransitionMove>();
        // The background's move starts at y -9 and lasts 0.2 s; after closing it is back at -9.
        m.from = new Vector3(0, -9);
        m.duration = .2f;
        var n = Enumerable.Range(0, 6);
        p.bgSprite = n.Select(i => new Sprite("s" + i)).ToArray();
        p.voiceOverText = n.Select(i => "v" + i).ToArray();
        p.textToType = Scene.Add<Text>("T", p.gameObject).gameObject.AddComponent<UITextTypeWriter>();
        Scene.Screen(p, State.StartPopUp);
        Scene.Screen(Scene.Add<MapScreen>("M"), State.MapScreen);
        foreach (var s in new[] { State.MapScreen, level, State.StartPopUp }) Scene.Menus.PushMenu(s);
        Scene.Run(.2f);
        return Scene.Top<StartPopUP>();
    }

    [Fact]
    public void PopUpShowsItsLevelAndCloses()
    {
        var p = Open(State.Weeping);
        // For Weeping the pop-up shows the first sprite and voice-over and plays its start clip.
        Assert.Equal("s0", p.bg.sprite.name);
        Assert.Equal("v0", p.textToType.GetComponent<Text>().text);
        Assert.Equal("firstSceneStartPopUp", Scene.LastClip.name);
        p.CloseBtnCallBack();
        Assert.False(SoundManager.Instance.oneshot.isPlaying);
        // The pop-up is still on top 0.48 s after closing and gone by 0.5 s, when the state
        // becomes Weeping.
        Scene.Run(.48f);
        Assert.NotNull(Scene.Top<StartPopUP>());
        Scene.Run(.02f);
        Assert.Equal(State.Weeping, GameManager.Instance.currentState);
        Assert.Equal(-9, p.bg.transform.localPosition.y);
        Scene.Top<Weeping>().BackBtnCallBack();
        Scene.Run(.02f);
        // Going back from Weeping returns to the map, leaving one child under the menus, with a
        // click.
        Assert.Equal((State.MapScreen, 1, "click"), (GameManager.Instance.currentState, Scene.Menus.transform.childCount, Scene.LastClip.name));
    }

    [Fact]
    public void ClosingOverTheCatcherShowsItsPlayArea()
    {
        Open(State.AnnaCatcher).CloseBtnCallBack();
        Assert.True(Scene.Top<AnnaCatcherMiniGame>().playArea.activeSelf);
    }

    [Fact]
    public void ClosingOverTheLockerRunsTheChat()
    {
        Open(State.LockerScene).CloseBtnCallBack();
        var chat = Scene.Top<TalkingController>();
        var b = chat.talkingInSchoolConversation;
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal("conversation" + i, Scene.LastClip.name);
            // Each conversation clip comes 4 s after the one before.
            Scene.Run(4);
        }
        Scene.Run(1.1f);
        Assert.Equal("veryFunny", Scene.LastClip.name);
        // Every bubble ends faded to alpha 0 at its target scale of 2.
        Assert.All(b, x => Assert.Equal((0, 2f), (x.GetComponent<Image>().color.a, x.transform.localScale.x)));
        Scene.Run(3.8f);
        Assert.Equal((true, "veryFunny"), (chat.gameObject.activeSelf, Scene.LastClip.name));
        // The chat goes off between 3.8 and 4.0 s after veryFunny.
        Scene.Run(.2f);
        Assert.False(chat.gameObject.activeSelf);
    }
}
