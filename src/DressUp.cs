using UnityEngine;

/// <summary>
/// The dress-up level: the hair brush and, in its "DressUpWin" part, the bag packing.
/// </summary>
public class DressUp : BaseMenu
{
    static DressUp instance;
    public GameObject lockButton, messiHair, goodHair, taskCompleteParticle, taskListButtonParticle, levelCompleteButton;
    public bool isHairUsed;

    public static DressUp Instance { get { return instance == null ? instance = FindObjectOfType<DressUp>() : instance; } }

    void Start()
    {
        HideLockWhenUnlocked(lockButton, GameManager.Instance.gameStats.DressupItemLocked);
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
