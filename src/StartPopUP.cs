/*
 * Intro popup shown before each scene. On Start it reads GameManager's previous state, then sets
 * the matching background sprite, types the matching voice-over text and plays that scene's intro
 * clip. Closing it stops the clip, plays the background's reverse transition and pops the menu
 * through MenuManager half a second later. For two of the states, closing also starts that scene's
 * gameplay.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartPopUP : BaseMenu
{
    public Image bg;
    public Sprite[] bgSprite;
    public string[] voiceOverText;
    public UITextTypeWriter textToType;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("Start Poup Called!!!");
        // Indexes 0 to 5 follow Weeping, Dressup, LockerScene, MovieScene, AnnaCatcher and
        // RomanticDinner, so both arrays need at least six entries. Any other state leaves the
        // popup unchanged.
        switch (GameManager.Instance.previousState)
        {
            
            case GameManager.GameState.Weeping:
                bg.sprite = bgSprite[0];
                textToType.StartTyping(voiceOverText[0]);
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.firstSceneStartPopUp);
                break;
            case GameManager.GameState.Dressup:
                bg.sprite = bgSprite[1];
                textToType.StartTyping(voiceOverText[1]);
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.secondSceneStartPopUp);
                break;
            case GameManager.GameState.LockerScene:
                bg.sprite = bgSprite[2];
                textToType.StartTyping(voiceOverText[2]);
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.thirdSceneStartPopUp);
                break;
            case GameManager.GameState.MovieScene:
                bg.sprite = bgSprite[3];
                textToType.StartTyping(voiceOverText[3]);
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.fourthSceneStartPopUp);
                break;
            case GameManager.GameState.AnnaCatcher:
                bg.sprite = bgSprite[4];
                textToType.StartTyping(voiceOverText[4]);
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.fifthSceneStartPopUp);
                break;
            case GameManager.GameState.RomanticDinner:
                bg.sprite = bgSprite[5];
                textToType.StartTyping(voiceOverText[5]);
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.sixthSceneStartPopUp);
                break;
        }


    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CloseBtnCallBack()
    {
        // Stops the intro voice-over so it does not keep playing after the popup closes.
        SoundManager.Instance.oneshot.Stop();
        bg.GetComponent<TransitionMove>().playReverse();
        // Waits half a second so the reverse transition can run before the menu is removed.
        Invoke("DestroyGO", 0.5f);
        // LockerScene starts the talking sequence and AnnaCatcher starts that mini game. The other
        // states only close the popup.
        if (GameManager.Instance.previousState == GameManager.GameState.LockerScene)
        {
            TalkingController.Instance.CallTAlkingAlgo();
        }
        else if (GameManager.Instance.previousState == GameManager.GameState.AnnaCatcher)
        {
            AnnaCatcherMiniGame.Instance.GameStartAnna();
        }

    }
    void DestroyGO()
    {
        MenuManager.Instance.PopMenu();
    }

}
