/*
 * Plays a three-page intro story, then opens the map screen. After the 4.5 s "previously" sound,
 * ShowBG starts a timer chain: page 1 lasts 7.5 s, page 2 lasts 14.5 s, and page 3 lasts 9.5 s
 * before PushMapScreen. storyCounter holds the current page index. Skip cancels the pending timer
 * and schedules the next one, so taps and timers advance the same chain. storyText must hold at
 * least three entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryLineScreen : BaseMenu {

	public Sprite story1, story2, story3;
	public GameObject previousStoryGO;
	public Image bg;
	private int storyCounter;

	public string[] storyText;
	public UITextTypeWriter storyTextLabel;

	// Use this for initialization
	void Start () {

		Invoke("ShowBG", 4.5f);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.previously);
	}

	private void ShowBG()
	{

			SoundManager.Instance.Play_OneShot (SoundManager.Instance.scene1);
			this.previousStoryGO.SetActive (false);
			bg.gameObject.SetActive (true);
			ShowStory1 ();

	}
		
	public void SkipBtnCallBack()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.click);


		// The counter is incremented first, so the switch sees the page being moved to. For
		// example, skipping on page 0 makes it 1, replaces the ShowStory2 timer with a ShowStory3
		// timer, and shows page 2 at once.
		storyCounter++;

		switch(storyCounter)
		{
		case 1:
			{
				CancelInvoke ("ShowStory2");
				Invoke ("ShowStory3", 14.5f);
				bg.sprite = story2;
				storyTextLabel.StartTyping (storyText [1]);
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.scene2);
			}
			break;

		case 2:
			{
				CancelInvoke ("ShowStory3");
				Invoke ("PushMapScreen", 9.5f);
				bg.sprite = story3;
				storyTextLabel.StartTyping (storyText [2]);
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.scene3);
			}
			break;
		case 3:
			CancelInvoke ("PushMapScreen");
			// Only the skip path stops the playing one-shot audio before leaving. The timed
			// PushMapScreen path does not.
			SoundManager.Instance.oneshot.Stop ();
			MenuManager.Instance.PushMenu (GameManager.GameState.MapScreen);
			break;
		}

	}

	private void ShowStory1()
	{
		storyCounter = 0;
		storyTextLabel.StartTyping (storyText [0]);
		Invoke ("ShowStory2", 7.5f);
	}

	private void ShowStory2()
	{
		storyCounter=1;
		bg.sprite = story2;
		storyTextLabel.StartTyping (storyText [1]);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.scene2);
		Invoke ("ShowStory3", 14.5f);
	}

	private void ShowStory3()
	{
		storyCounter=2;
		bg.sprite = story3;
		storyTextLabel.StartTyping (storyText [2]);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.scene3);

		Invoke ("PushMapScreen", 9.5f);
	}

	private void PushMapScreen()
	{
		storyCounter = 3;
		MenuManager.Instance.PushMenu (GameManager.GameState.MapScreen);
	}
}
