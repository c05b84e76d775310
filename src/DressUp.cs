using UnityEngine;

/// <summary>
/// The dress-up level: the hair brush and, in its "DressUpWin" part, the bag packing.
/// </summary>
public class DressUp : BaseMenu
{
    static DressUp instance;
    public GameObject lockButton, messiHair, goodHair, taskCompleteParticle, taskListButtonParticle, levelCompleteButton, bagScene;
    public bool isHairUsed;

    public static DressUp Instance { get { return instance == null ? instance = FindObjectOfType<DressUp>() : instance; } }

    void Start()
    {
        HideLockWhenUnlocked(lockButton, GameManager.Instance.gameStats.DressupItemLocked);
    }

    /// <summary>
    /// Opens the bag part: items dropped in the bag now count towards its 13.
    /// </summary>
    public void BagSceneBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        bagScene.SetActive(true);
        GameManager.Instance.currentLevelName = "DressUpWin";
    }

    /// <summary>
    /// Leaving the screen ends the bag part, so the other levels' drags take their own branches.
    /// </summary>
    void OnDisable()
    {
        GameManager.Instance.currentLevelName = "";
    }

    /// <summary>
    /// Called when the 13th item lands in the bag: the bag scene is complete.
    /// </summary>
    public void BagSceneComplete()
    {
        levelCompleteButton.SetActive(true);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
    }
}
