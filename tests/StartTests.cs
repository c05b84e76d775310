/*
 * Drives the start-of-game screens through Scene and the simulated player loop, checking results
 * by elapsed time: the story intro's slides, sounds and hand-off to the map, skipping, the menu
 * stack, level buttons guarded by saved locks, the single SoundManager and the loading heart. Each
 * test rebuilds the scene first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;

public class StartTests
{
    /// <summary>
    /// Registers the story and map screens as prefabs and pushes the story, so the returned
    /// StoryLineScreen is the pushed one, carrying the sprites, three lines and typewriter label
    /// set here.
    /// </summary>
    static StoryLineScreen Story()
    {
        Scene.New();
        var story = Scene.Add<StoryLineScreen>("Story");
        story.previousStoryGO = Scene.Go("Previously", story.gameObject);
        story.bg = Scene.Add<Image>("Bg", story.gameObject, false);
        story.story2 = new Sprite("story2");
        story.story3 = new Sprite("story3");
        story.storyText = new[] { "one", "two", "three" };
        story.storyTextLabel = Scene.Add<Text>("Label", story.gameObject).gameObject.AddComponent<UITextTypeWriter>();
        Scene.Screen(story, State.StoryLine);
        Scene.Screen(Scene.Add<MapScreen>("Map"), State.MapScreen);
        Scene.Menus.PushMenu(State.StoryLine);
        return Scene.Top<StoryLineScreen>();
    }

    /// <summary>
    /// The typewriter writes into the Text on its own object, so the shown line is read there.
    /// </summary>
    static string Shown(StoryLineScreen story) { return story.storyTextLabel.GetComponent<Text>().text; }

    [Fact]
    public void IntroTypesEachSlideThenPushesTheMap()
    {
        var story = Story();
        // Times add up: at 4.4 s the "previously" clip has played with the background still
        // hidden; by 5.4 s line one and scene1; by 12.9 s line two over story2; by 27.4 s line
        // three, still in StoryLine; by 36.9 s the map is pushed.
        Scene.Run(4.4f);
        Assert.Equal("previously", Scene.LastClip.name);
        Assert.False(story.bg.gameObject.activeSelf);
        Scene.Run(1);
        Assert.Equal("one", Shown(story));
        Assert.Equal("scene1", Scene.LastClip.name);
        Assert.False(story.previousStoryGO.activeSelf);
        Scene.Run(7.5f);
        Assert.Equal("two", Shown(story));
        Assert.Equal("story2", story.bg.sprite.name);
        Scene.Run(14.5f);
        Assert.Equal("three", Shown(story));
        Assert.Equal(State.StoryLine, GameManager.Instance.currentState);
        Scene.Run(9.5f);
        Assert.Equal(State.MapScreen, GameManager.Instance.currentState);
        Assert.Equal(State.StoryLine, GameManager.Instance.previousState);
    }

    [Fact]
    public void SkippingThroughPushesTheMapOnce()
    {
        var story = Story();
        Scene.Run(5);
        // Three skips must still leave exactly two children under Menus, the story and one map.
        for (int i = 0; i < 3; i++) story.SkipBtnCallBack();
        Scene.Run(30);
        Assert.Equal(2, Scene.Menus.transform.childCount);
        Assert.Equal(State.MapScreen, GameManager.Instance.currentState);
    }

    [Fact]
    public void PushPushPopKeepsFreshCopiesAndStates()
    {
        Story();
        var first = Scene.Top<StoryLineScreen>();
        // Each push places a new copy, so the second StoryLine is not the first.
        Scene.Menus.PushMenu(State.MapScreen);
        Scene.Menus.PushMenu(State.StoryLine);
        Assert.NotSame(first, Scene.Menus.transform.GetChild(2).GetComponent<StoryLineScreen>());
        Scene.Menus.PopMenu();
        // One frame lets the popped copy's destruction take effect before children are counted.
        Scene.Run(0.1f);
        Assert.Equal(2, Scene.Menus.transform.childCount);
        Assert.Equal(State.MapScreen, GameManager.Instance.currentState);
        Assert.Equal(State.StoryLine, GameManager.Instance.previousState);
    }

    [Fact]
    public void LevelButtonOpensOnlyOpenLevelsWithThePopUp()
    {
        Scene.New();
        Scene.Screen(Scene.Add<MapScreen>("Map"), State.MapScreen);
        Scene.Screen(Scene.Add<Weeping>("Weeping"), State.Weeping);
        Scene.Screen(Scene.Add<DressUp>("DressUp"), State.Dressup);
        Scene.Screen(Scene.Add<StartPopUP>("PopUp"), State.StartPopUp);
        Scene.Menus.PushMenu(State.MapScreen);
        var map = Scene.Top<MapScreen>();
        // Index 1 is guarded by IsLevel2locked, "True" by default, so the first press leaves the
        // map on top; once unlocked, the press pushes DressUp and then the pop-up over it.
        map.LevelBtnCallBack(1);
        Assert.Equal(State.MapScreen, GameManager.Instance.currentState);
        GameManager.Instance.gameStats.IsLevel2locked = "False";
        map.LevelBtnCallBack(1);
        Assert.Equal(State.StartPopUp, GameManager.Instance.currentState);
        Assert.Equal(State.Dressup, GameManager.Instance.previousState);
        Assert.Equal(new[] { "Map", "DressUp", "PopUp" }, Enumerable.Range(0, 3).Select(i => Scene.Menus.transform.GetChild(i).name));
    }

    [Fact]
    public void SecondSoundManagerDestroysItself()
    {
        Scene.New();
        // The first frame lets the original register; the same-tagged copy must remove itself by
        // the next, and Unity's overloaded == reports the destroyed component as null.
        Scene.Run(0.1f);
        var second = Scene.Add<SoundManager>("Copy");
        second.gameObject.tag = "SoundManager";
        Scene.Run(0.1f);
        Assert.True(second == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("SoundManager"));
    }

    [Fact]
    public void LoadingHeartShowsEachSpriteForHalfASecond()
    {
        Scene.New();
        var loading = Scene.Add<Loading>("Loading");
        loading.heartFiller = loading.gameObject.AddComponent<Image>();
        loading.heartImageFill = new[] { new Sprite("a"), new Sprite("b") };
        // At 0.4 s the first sprite shows, by 0.9 s the second, and at 2.9 s still the second, so
        // the heart does not wrap.
        Scene.Run(0.4f);
        Assert.Equal("a", loading.heartFiller.sprite.name);
        Scene.Run(0.5f);
        Assert.Equal("b", loading.heartFiller.sprite.name);
        Scene.Run(2);
        Assert.Equal("b", loading.heartFiller.sprite.name);
    }
}
