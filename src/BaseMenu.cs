using UnityEngine;

/// <summary>
/// Base of every screen: MenuManager opens a copy of it for its state.
/// </summary>
public class BaseMenu : MonoBehaviour
{
    public GameManager.GameState state;

    /// <summary>
    /// A lock button opens the Store, whose "get it free" unlocks the screen it was opened from.
    /// </summary>
    public void LockBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }

    /// <summary>
    /// A back or level-complete button closes the screen on top and makes the one below current.
    /// </summary>
    public void BackBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        MenuManager.Instance.PopMenu();
    }

    /// <summary>
    /// A lockable screen hides its lock button once its item is bought or unlocked.
    /// </summary>
    protected void HideLockWhenUnlocked(GameObject lockButton, string itemLocked)
    {
        if (itemLocked.Equals("False"))
        {
            lockButton.SetActive(false);
        }
    }
}
