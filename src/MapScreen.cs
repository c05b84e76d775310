using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map: one icon per level. A level's button opens it with the start pop-up over it.
/// </summary>
public class MapScreen : BaseMenu
{
    public Text level5TimerText, level6TimerText;
    public Image[] levels;
    public Sprite unlockImage;

    public void LevelBtnCallBack(int level)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        GameStats stats = GameManager.Instance.gameStats;
        // Level 0 is always open; levels 1 to 5 are saved as IsLevel2locked to IsLevel6locked.
        string[] locked = { "False", stats.IsLevel2locked, stats.IsLevel3locked, stats.IsLevel4locked, stats.IsLevel5locked, stats.IsLevel6locked };
        if (locked[level].Equals("True"))
        {
            return;
        }
        GameManager.GameState[] levelStates = {
            GameManager.GameState.Weeping, GameManager.GameState.Dressup, GameManager.GameState.LockerScene,
            GameManager.GameState.MovieScene, GameManager.GameState.AnnaCatcher, GameManager.GameState.RomanticDinner
        };
        MenuManager.Instance.PushMenu(levelStates[level]);
        MenuManager.Instance.PushMenu(GameManager.GameState.StartPopUp);
    }

    /// <summary>
    /// The map's store button opens the Store, which then offers no "get it free".
    /// </summary>
    public void StoreBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        GameManager.Instance.storeBtnClicked = true;
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }
}
