using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;

public class StartTests
{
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

    static string Shown(StoryLineScreen story) { return story.storyTextLabel.GetComponent<Text>().text; }

    [Fact]
    public void IntroTypesEachSlideThenPushesTheMap()
    {
        var story = Story();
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
        for (int i = 0; i < 3; i++) story.SkipBtnCallBack();
        Scene.Run(30);
        Assert.Equal(2, Scene.Menus.transform.childCount);
        Assert.Equal(State.MapScreen, GameManager.Instance.currentState);
    }
}
