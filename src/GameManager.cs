using UnityEngine;

/// <summary>
/// The game's state: the screen on top and the one left, the level scene's name, the bag count,
/// and the flags that the Store reads.
/// </summary>
public class GameManager : MonoBehaviour
{
    public enum GameState { StoryLine, MapScreen, Weeping, Dressup, LockerScene, MovieScene, AnnaCatcher, RomanticDinner, StartPopUp, Store }

    static GameManager instance;
    public GameState previousState, currentState;
    // "DressUpWin" while the dress-up bag part is open (DressUp sets and clears it).
    public string currentLevelName;
    public int bagItemCounter;
    public bool timerLevelStoreCall, storeBtnClicked;

    public static GameManager Instance { get { return instance == null ? instance = FindObjectOfType<GameManager>() : instance; } }

    /// <summary>The GameStats on the same GameObject.</summary>
    public GameStats gameStats { get { return GetComponent<GameStats>(); } }
}
