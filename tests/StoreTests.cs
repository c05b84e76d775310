/*
 * Exercises the store against the stubbed UnityPurchasing, whose Pays flag decides whether buys
 * succeed; Scene.Log shows initialization, failures and ad calls, while GameStats strings and
 * screen objects show what was unlocked. Open rebuilds the map, Weeping and store screens and
 * pushes MapScreen plus any requested states, so each test starts from a known menu stack.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;

public class StoreTests
{
    static GameManager Open(params State[] push)
    {
        Scene.New();
        // Clears InAppPurchases' private static fields so each test initializes purchasing anew
        // and OnInitialized is logged once per test.
        foreach (var f in typeof(InAppPurchases).GetFields(BindingFlags.NonPublic | BindingFlags.Static)) f.SetValue(null, null);
        Scene.Add<InAppPurchases>("IAP");
        var map = Scene.Add<MapScreen>("Map");
        var o = map.gameObject;
        map.levels = new Image[6].Select(_ => Scene.Add<Image>("L", o)).ToArray();
        map.level5TimerText = Scene.Add<Text>("T5", o, false);
        map.level6TimerText = Scene.Add<Text>("T6", o, false);
        map.unlockImage = new Sprite("open");
        Scene.Screen(map, State.MapScreen);
        var w = Scene.Add<Weeping>("Weeping");
        w.lockButton = Scene.Go("Lock", w.gameObject);
        Scene.Screen(w, State.Weeping);
        var s = Scene.Add<Store>("Store");
        o = s.gameObject;
        Scene.Add<TransitionScale>("Panel", o).to = Vector3.one;
        s.getItFreeBtn = Scene.Go("Free", o);
        s.adsFreeBtn = Scene.Go("NoAds", o);
        s.itemUnlockTimer = Scene.Add<Text>("Timer", o, false);
        s.timerLabel = Scene.Add<Text>("Label", o, false);
        Scene.Screen(s, State.Store);
        foreach (var p in push.Prepend(State.MapScreen)) Scene.Menus.PushMenu(p);
        return GameManager.Instance;
    }

    [Fact]
    public void UnpaidBuysChangeNothingRestoreUnsupported()
    {
        var g = Open(State.Store).gameStats;
        var s = Scene.Top<Store>();
        // Called before any frame runs, this restore is expected to log "Not initialized"; the
        // later one, after initialization, logs "Not supported".
        s.RestoreBtnCallBack();
        Scene.Run(0.1f);
        s.UnlockItemsCallBack();
        s.UnlockLevelsCallBack();
        s.UnlockEverthingsCallBack();
        s.RemoveAdsCallBack();
        s.RestoreBtnCallBack();
        var log = Scene.Log.ToString();
        // Splitting on the marker gives two parts, so it appears exactly once.
        Assert.Equal(2, log.Split("OnInitialized").Length);
        foreach (var sku in new[] { "decorationsunlock", "levelsunlock", "everythingunlock", "removeads" })
            Assert.Contains(sku + "', PurchaseFailure", log);
        Assert.Contains("Not initialized", log);
        Assert.Contains("Not supported", log);
        // Six callbacks were pressed and six one-shot clips played, one per press.
        Assert.Equal(6, SoundManager.Instance.oneshot.played.Count);
        // With Pays false nothing changes: items and level 2 stay locked and ads stay on.
        Assert.Equal("TrueTrueFalse", g.WeepingItemLocked + g.IsLevel2locked + g.AdsRemoved);
    }

    [Fact]
    public void PaidBuysUnlockLevelsAndDecorations()
    {
        var g = Open(State.Store).gameStats;
        Scene.Run(0.1f);
        // Pays is turned on only after the first frame, so initialization has finished before the
        // buys.
        UnityEngine.Purchasing.UnityPurchasing.Pays = true;
        var s = Scene.Top<Store>();
        s.UnlockLevelsCallBack();
        s.UnlockItemsCallBack();
        Assert.All(new[] { g.IsLevel2locked, g.IsLevel3locked, g.IsLevel4locked, g.IsLevel5locked, g.IsLevel6locked,
            g.WeepingItemLocked, g.DressupItemLocked, g.DinnerItemLocked }, v => Assert.Equal("False", v));
        // Levels 5 and 6, the last two of the six images, take the unlockImage sprite.
        Assert.All(Scene.Top<MapScreen>().levels.Skip(4), l => Assert.Equal("open", l.sprite.name));
        // Popping the store and pushing Weeping anew gives a fresh copy, which must read the
        // unlocked flag on start and hide its lock.
        Scene.Menus.PopMenu();
        Scene.Menus.PushMenu(State.Weeping);
        Scene.Run(0.1f);
        Assert.False(Scene.Top<Weeping>().lockButton.activeSelf);
    }

    [Fact]
    public void GetItFreeUnlocksWeepingAndPops()
    {
        var gm = Open(State.Weeping);
        Scene.Run(0.1f);
        var w = Scene.Top<Weeping>();
        Assert.True(w.lockButton.activeSelf);
        w.LockBtnCallBack();
        Assert.Equal("click", Scene.LastClip.name);
        // The lock press opened the store over Weeping with no frame run; getting it free hides
        // the lock and pops back to Weeping.
        Scene.Top<Store>().GetItForFreeBtnCallback();
        Assert.False(w.lockButton.activeSelf);
        Assert.Equal(State.Weeping, gm.currentState);
    }

    [Fact]
    public void StartShowsWhatTheOpenerAsks()
    {
        // free, ads-free, timer, label shown; ad
        string Shown(System.Action<GameManager> set)
        {
            set(Open(State.Store));
            Scene.Run(0.1f);
            var s = Scene.Top<Store>();
            return string.Concat(new[] { s.getItFreeBtn, s.adsFreeBtn, s.itemUnlockTimer.gameObject, s.timerLabel.gameObject }
                .Select(o => o.activeSelf ? 1 : 0)) + Scene.Log.ToString().Contains("Show(4)");
        }
        // With timerLevelStoreCall only the timer and label show and Show(4) is logged; with ads
        // removed only the two buttons show and nothing is logged.
        Assert.Equal("0011True", Shown(g => g.timerLevelStoreCall = true));
        Assert.Equal("1100False", Shown(g => g.gameStats.AdsRemoved = "True"));
    }

    [Fact]
    public void CloseScalesBackPopsClearsFlags()
    {
        var gm = Open();
        Scene.Top<MapScreen>().StoreBtnCallBack();
        // Opened from the map button, the store hides the free button once started.
        Scene.Run(1.1f);
        var s = Scene.Top<Store>();
        Assert.False(s.getItFreeBtn.activeSelf);
        gm.timerLevelStoreCall = true;
        s.CloseBtnCallBack();
        // 0.4 s after close the panel's scale is still below 1 and the store is on top; by 0.5 s
        // it has popped to MapScreen and cleared both opener flags.
        Scene.Run(0.4f);
        Assert.True(s.transform.GetChild(0).localScale.x < 1);
        Assert.Equal(State.Store, gm.currentState);
        Scene.Run(0.1f);
        Assert.Equal(State.MapScreen, gm.currentState);
        Assert.False(gm.storeBtnClicked || gm.timerLevelStoreCall);
    }

    [Fact]
    public void GameStatsDefaultsAndSavedValue()
    {
        Scene.New();
        var g = GameManager.Instance.gameStats;
        // With PlayerPrefs wiped by Scene.New, every lock and the sound flag read "True", the
        // timers and AdsRemoved read "False", and a set value reads back at once.
        Assert.All(new[] { g.IsLevel2locked, g.IsLevel3locked, g.IsLevel4locked, g.IsLevel5locked, g.IsLevel6locked,
            g.WeepingItemLocked, g.DressupItemLocked, g.DinnerItemLocked, g.IsSoundOn }, v => Assert.Equal("True", v));
        Assert.All(new[] { g.IsLevel5TimerStarted, g.IsLevel6TimerStarted, g.AdsRemoved }, v => Assert.Equal("False", v));
        g.IsSoundOn = "False";
        Assert.Equal("False", g.IsSoundOn);
    }
}
