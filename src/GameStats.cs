/*
 * Keeps the game's persistent flags as "True"/"False" strings in Unity PlayerPrefs, one property
 * of the same shape per flag: level locks, level timer state, decoration item locks, sound and ad
 * removal. A getter first writes a default if its key is absent, then reads the stored value back.
 * A setter writes straight through to PlayerPrefs. The unlock methods are batches of setter calls,
 * and UnlockAllLevels also reaches into a MapScreen object found in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every property reads and writes PlayerPrefs directly, so several instances of this component
/// would see and change the same values.
/// </summary>
public class GameStats : MonoBehaviour {
    private string isLevel2locked;
    public string IsLevel2locked {
        get {
            // The first read of a missing key stores the default, so the key exists from then on;
            // levels 2 to 6 start locked ("True").
            if (!PlayerPrefs.HasKey("IsLevel2locked")) {
                PlayerPrefs.SetString("IsLevel2locked", "True");
            }
            // The backing field is overwritten on every read, so it only mirrors the last value
            // read or set. PlayerPrefs is the real store, and a value set elsewhere under the same
            // key shows up on the next read.
            isLevel2locked = PlayerPrefs.GetString("IsLevel2locked");
            return isLevel2locked;
        }
        set {
            // Any string is accepted and stored as given, so only "True" or "False" keeps the same
            // format as the defaults. PlayerPrefs holds the value in memory until Unity saves it,
            // such as on a normal quit.
            isLevel2locked = value;
            PlayerPrefs.SetString("IsLevel2locked", value);
        }
    }

    private string isLevel3locked;
    public string IsLevel3locked {
        get {
            if (!PlayerPrefs.HasKey("IsLevel3locked")) {
                PlayerPrefs.SetString("IsLevel3locked", "True");
            }
            isLevel3locked = PlayerPrefs.GetString("IsLevel3locked");
            return isLevel3locked;
        }
        set {
            isLevel3locked = value;
            PlayerPrefs.SetString("IsLevel3locked", value);
        }
    }

    private string isLevel4locked;
    public string IsLevel4locked {
        get {
            if (!PlayerPrefs.HasKey("IsLevel4locked")) {
                PlayerPrefs.SetString("IsLevel4locked", "True");
            }
            isLevel4locked = PlayerPrefs.GetString("IsLevel4locked");
            return isLevel4locked;
        }
        set {
            isLevel4locked = value;
            PlayerPrefs.SetString("IsLevel4locked", value);
        }
    }

    private string isLevel5locked;
    public string IsLevel5locked {
        get {
            if (!PlayerPrefs.HasKey("IsLevel5locked")) {
                PlayerPrefs.SetString("IsLevel5locked", "True");
            }
            isLevel5locked = PlayerPrefs.GetString("IsLevel5locked");
            return isLevel5locked;
        }
        set {
            isLevel5locked = value;
            PlayerPrefs.SetString("IsLevel5locked", value);
        }
    }


    private string isLevel6locked;
    public string IsLevel6locked {
        get {
            if (!PlayerPrefs.HasKey("IsLevel6locked")) {
                PlayerPrefs.SetString("IsLevel6locked", "True");
            }
            isLevel6locked = PlayerPrefs.GetString("IsLevel6locked");
            return isLevel6locked;
        }
        set {
            isLevel6locked = value;
            PlayerPrefs.SetString("IsLevel6locked", value);
        }
    }


    private string isLevel5TimerStarted;
    public string IsLevel5TimerStarted {
        get {
            if (!PlayerPrefs.HasKey("IsLevel5TimerStarted")) {
                // Unlike the lock flags, a missing timer key is seeded with "False".
                PlayerPrefs.SetString("IsLevel5TimerStarted", "False");
            }
            isLevel5TimerStarted = PlayerPrefs.GetString("IsLevel5TimerStarted");
            return isLevel5TimerStarted;
        }
        set {
            isLevel5TimerStarted = value;
            PlayerPrefs.SetString("IsLevel5TimerStarted", value);
        }
    }



    private string isLevel6TimerStarted;
    public string IsLevel6TimerStarted {
        get {
            if (!PlayerPrefs.HasKey("IsLevel6TimerStarted")) {
                PlayerPrefs.SetString("IsLevel6TimerStarted", "False");
            }
            isLevel6TimerStarted = PlayerPrefs.GetString("IsLevel6TimerStarted");
            return isLevel6TimerStarted;
        }
        set {
            isLevel6TimerStarted = value;
            PlayerPrefs.SetString("IsLevel6TimerStarted", value);
        }
    }

    private string weepingItemLocked;
    public string WeepingItemLocked {
        get {
            if (!PlayerPrefs.HasKey("WeepingItemLocked")) {
                // Decoration items follow the same lock pattern as the levels and start locked.
                PlayerPrefs.SetString("WeepingItemLocked", "True");
            }
            weepingItemLocked = PlayerPrefs.GetString("WeepingItemLocked");
            return weepingItemLocked;
        }
        set {
            weepingItemLocked = value;
            PlayerPrefs.SetString("WeepingItemLocked", value);
        }
    }

    private string dressupItemLocked;
    public string DressupItemLocked {
        get {
            if (!PlayerPrefs.HasKey("DressupItemLocked")) {
                PlayerPrefs.SetString("DressupItemLocked", "True");
            }
            dressupItemLocked = PlayerPrefs.GetString("DressupItemLocked");
            return dressupItemLocked;
        }
        set {
            dressupItemLocked = value;
            PlayerPrefs.SetString("DressupItemLocked", value);
        }
    }

    private string dinnerItemLocked;
    public string DinnerItemLocked {
        get {
            if (!PlayerPrefs.HasKey("DinnerItemLocked")) {
                PlayerPrefs.SetString("DinnerItemLocked", "True");
            }
            dinnerItemLocked = PlayerPrefs.GetString("DinnerItemLocked");
            return dinnerItemLocked;
        }
        set {
            dinnerItemLocked = value;
            PlayerPrefs.SetString("DinnerItemLocked", value);
        }
    }

    

    private string isSoundOn;
    public string IsSoundOn {
        get {
            // Sound starts on for a new player.
            if (!PlayerPrefs.HasKey("IsSoundOn")) {
                PlayerPrefs.SetString("IsSoundOn", "True");
            }
            isSoundOn = PlayerPrefs.GetString("IsSoundOn");
            return isSoundOn;
        }
        set {
            isSoundOn = value;
            PlayerPrefs.SetString("IsSoundOn", value);
        }
    }



    private string adsRemoved;
    public string AdsRemoved {
        get {
            if (!PlayerPrefs.HasKey("AdsRemoved")) {
                // Stays "False" until the remove-ads purchase handler sets it to "True".
                PlayerPrefs.SetString("AdsRemoved", "False");
            }
            adsRemoved = PlayerPrefs.GetString("AdsRemoved");
            return adsRemoved;
        }
        set {
            adsRemoved = value;
            PlayerPrefs.SetString("AdsRemoved", value);
        }
    }


    //Link with the in app purchases
    public void UnlockAllLevels() {
        // Each assignment goes through its setter, so every change is written to PlayerPrefs at
        // once.
        IsLevel2locked = "False";
        IsLevel3locked = "False";
        IsLevel4locked = "False";
        IsLevel5locked = "False";
        IsLevel6locked = "False";
        // Both timer flags return to "False", the same value a fresh install gets by default.
        IsLevel5TimerStarted = "False";
        IsLevel6TimerStarted = "False";
        if (!GameObject.FindObjectOfType<MapScreen>().level5TimerText.gameObject.activeInHierarchy) {
            GameObject.FindObjectOfType<MapScreen>().level5TimerText.gameObject.SetActive(false);
            GameObject.FindObjectOfType<MapScreen>().levels[4].sprite = GameObject.FindObjectOfType<MapScreen>().unlockImage;
        }
        if (!GameObject.FindObjectOfType<MapScreen>().level6TimerText.gameObject.activeInHierarchy) {
            GameObject.FindObjectOfType<MapScreen>().level6TimerText.gameObject.SetActive(false);
            GameObject.FindObjectOfType<MapScreen>().levels[5].sprite = GameObject.FindObjectOfType<MapScreen>().unlockImage;
        }
    }

    /// <summary>
    /// Only the three item locks change; level locks, timers and the ad flag keep their stored
    /// values.
    /// </summary>
    public void UnlockAllDecorations() {
        WeepingItemLocked = "False";
        DressupItemLocked = "False";
        DinnerItemLocked = "False";
    }

    /// <summary>
    /// Clears the same five level locks as UnlockAllLevels but leaves the timer flags and the map
    /// screen as they are.
    /// </summary>
    public void UnlockEverything() {
        IsLevel2locked = "False";
        IsLevel3locked = "False";
        IsLevel4locked = "False";
        IsLevel5locked = "False";
        IsLevel6locked = "False";
    }
}
