/*
 * Holds the weeping level's object references, two counters and five completion flags for other
 * code to drive. Its own logic is only Start, which hides the lock button when
 * GameStats.WeepingItemLocked is exactly "False".
 */
using UnityEngine;

/// <summary>
/// The weeping level. Its care tasks run through InteractableItem on these objects.
/// </summary>
public class Weeping : BaseMenu
{
    static Weeping instance;
    public GameObject hand, eyeDropBottleCap, eyeCollider1, eyeCollider2;
    public GameObject firstWaterRemoveWithTissue, secondWaterRemoveWithTissue, messiHair, goodHair;
    public GameObject firstEyeLinerRemoveWithCotton, secondEyeLinerRemoveWithCotton, thirdDirtRemoveWithSponge;
    public GameObject dragableEyeDropBottleLeft, dragableEyeDropBottle, cottonDragable, spongeDragable, hairBrush;
    public GameObject tasklistButton, levelCompleteButton, happyLips, sadLips, redEyeLeft, redEyeRight;
    public GameObject taskCompleteParticle, taskListButtonParticle, lockButton;
    public int eyeCounter, eyeLinerCounter;
    public bool isTissueComplete, isCombComplete, isCottonComplete, isSpongeComplete, isEyeDropComplete;

    /// <summary>
    /// The first access searches the scene's active objects and caches the result; a cached copy
    /// that was destroyed compares equal to null, so the next access searches again.
    /// </summary>
    public static Weeping Instance { get { return instance == null ? instance = FindObjectOfType<Weeping>() : instance; } }

    void Start()
    {
        HideLockWhenUnlocked(lockButton, GameManager.Instance.gameStats.WeepingItemLocked);
    }
}
