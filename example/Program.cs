// The start: plays the engine's part. It builds the game's opening scene in code, as the Unity
// scene holds it, opens the story intro and runs the player loop for 40 s of game time.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Creates a GameObject under the parent and then sets its own active flag; a false flag hides it
// and its children, and FindObjectOfType skips them.
GameObject Child(string name, GameObject parent, bool active = true)
{
    var go = new GameObject(name);
    go.transform.SetParent(parent.transform);
    go.SetActive(active);
    return go;
}

var canvas = new GameObject("Canvas") { tag = "Canvas" };
canvas.AddComponent<Canvas>();

// GameStats goes on the GameManager's own object because GameManager.gameStats reads it with
// GetComponent there, and the screens' Start methods read their lock flags through it.
new GameObject("GameManager").AddComponent<GameManager>().gameObject.AddComponent<GameStats>();

var sound = new GameObject("SoundManager") { tag = "SoundManager" }.AddComponent<SoundManager>();
sound.BGM = sound.gameObject.AddComponent<AudioSource>();
sound.oneshot = sound.gameObject.AddComponent<AudioSource>();
// Reflection fills every public AudioClip field of SoundManager with a clip named after the field,
// 4.5 s long for "previously" and 2 s for the rest.
foreach (var field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
    field.SetValue(sound, new AudioClip(field.Name, field.Name == "previously" ? 4.5f : 2f));

new GameObject("InAppPurchases").AddComponent<InAppPurchases>();

var loading = Child("Loading", canvas).AddComponent<Loading>();
loading.heartFiller = Child("HeartFiller", loading.gameObject).AddComponent<Image>();
// Ten fill sprites, heart1 to heart10.
loading.heartImageFill = Enumerable.Range(1, 10).Select(i => new Sprite("heart" + i)).ToArray();

// The screens' prefabs.
var story = new GameObject("StoryLineScreen").AddComponent<StoryLineScreen>();
// The state is the lookup key: PushMenu takes the first prefab in menus whose state matches.
story.state = GameManager.GameState.StoryLine;
story.previousStoryGO = Child("Previously", story.gameObject);
// Starts inactive, with story1 already set as its sprite.
story.bg = Child("Bg", story.gameObject, false).AddComponent<Image>();
(story.story1, story.story2, story.story3) = (new Sprite("story1"), new Sprite("story2"), new Sprite("story3"));
story.bg.sprite = story.story1;
story.storyText = new[] { "Story, slide one.", "Story, slide two.", "Story, slide three." };
var label = Child("StoryText", story.gameObject).AddComponent<Text>();
// The typewriter shares the label's GameObject because it writes into GetComponent<Text>() there.
story.storyTextLabel = label.gameObject.AddComponent<UITextTypeWriter>();

var map = new GameObject("MapScreen").AddComponent<MapScreen>();
map.state = GameManager.GameState.MapScreen;
// Six icons, Level1 to Level6, one for each of the six indexes that LevelBtnCallBack looks up.
map.levels = Enumerable.Range(1, 6).Select(i => Child("Level" + i, map.gameObject).AddComponent<Image>()).ToArray();
map.level5TimerText = Child("Level5Timer", map.gameObject, false).AddComponent<Text>();
map.level6TimerText = Child("Level6Timer", map.gameObject, false).AddComponent<Text>();
map.unlockImage = new Sprite("unlocked");

var menus = Child("MenuManager", canvas).AddComponent<MenuManager>();
// Prefab takes both trees out of the scene, so only the copies that PushMenu instantiates under
// MenuManager are found or updated; StoryLine and MapScreen are the only states with a prefab
// here.
menus.menus = new BaseMenu[] { PlayerLoop.Prefab(story.gameObject).GetComponent<StoryLineScreen>(), PlayerLoop.Prefab(map.gameObject).GetComponent<MapScreen>() };

// The push instantiates the story copy before any frame runs: its Awake and OnEnable run inside
// Instantiate, and its Start runs in the first frame.
menus.PushMenu(GameManager.GameState.StoryLine);
for (int second = 1; second <= 40; second++)
{
    // One second is 50 frames of 0.02 s, so timers, coroutines and the typewriter advance by game
    // time, not wall time.
    PlayerLoop.Run(1);
    // The prefab is out of the scene, so this finds the live copy; once no copy is active, ?.
    // yields null and nothing prints after the colon.
    var shown = UnityEngine.Object.FindObjectOfType<StoryLineScreen>()?.storyTextLabel.GetComponent<Text>().text;
    Console.WriteLine($"[{second,2} s] {GameManager.Instance.currentState}: {shown}");
}
