/*
 * Tests the locker level's chain of six drop items and its four letter pieces, checking what each
 * drop hides and shows, the sounds, and the timed particle and chat.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LockerTests
{
    static LockerScene L;

    static void Level()
    {
        L = Scene.Level<LockerScene>(GameManager.GameState.LockerScene);
    }

    static InteractableItem Item(string name)
    {
        var i = Scene.Add<InteractableItem>(name);
        i.actionOnItem = InteractableItem.ActionOnItem.SimpleDragDrop;
        i.itemDropBase = Scene.Go("S" + name);
        i.itemActiveOnCollision = Scene.Go("", null, false);
        return i;
    }

    [Fact]
    public void EachDropEnablesTheNext()
    {
        Level();
        var hands = new[] { L.tissueHand, L.keyHand, L.bottleHand, L.bookHand, L.appleHand, L.letterHand };
        // The n-th public InteractableItem field of LockerScene is given items[n + 1], so the test
        // relies on GetFields listing them in the same order as the hands.
        var next = typeof(LockerScene).GetFields().Where(f => f.FieldType == typeof(InteractableItem)).ToArray();
        var items = new[] { "tissue", "key", "bottle", "book Landing 2", "apple", "letter" }.Select(Item).ToArray();
        hands[0].SetActive(true);
        for (int n = 0; n < 5; n++)
        {
            var i = items[n];
            next[n].SetValue(L, items[n + 1]);
            // Disabled first, so the assertion below shows the drop enabling it.
            items[n + 1].enabled = false;
            Scene.Touch(i.gameObject, i.itemDropBase);
            Assert.False(i.gameObject.activeSelf || i.itemDropBase.activeSelf || hands[n].activeSelf);
            Assert.True(i.itemActiveOnCollision.activeSelf && hands[n + 1].activeSelf && items[n + 1].enabled && L.taskCompleteParticle.activeSelf);
            // One one-shot sound per drop, counted over the whole chain.
            Assert.Equal(n + 1, SoundManager.Instance.oneshot.played.Count);
            Scene.Run(2);
            Assert.False(L.taskCompleteParticle.activeSelf);
        }
    }

    [Fact]
    public void FourLetterPiecesUnlockLevelFour()
    {
        Level();
        L.letterTaskBG.SetActive(true);
        L.letterPiecesParent.SetActive(true);
        foreach (var c in "1234")
        {
            var i = Item(c + "");
            var last = c == '4';
            Scene.Touch(i.gameObject, i.itemDropBase);
            // Pieces count 1, 2, 3, then back to 0 after the fourth.
            Assert.Equal((c - '0') % 4, L.letterPieces);
            Assert.Equal(!last, L.letterPiecesParent.activeSelf);
            // The chat appears between 2.9 and 3.0 s after the fourth piece, and level four
            // unlocks with it.
            Scene.Run(2.9f);
            Assert.False(L.hoodyChat.activeSelf);
            Scene.Run(0.1f);
            Assert.Equal(last, L.hoodyChat.activeSelf);
            Assert.Equal(last ? "False" : "True", GameManager.Instance.gameStats.IsLevel4locked);
        }
    }
}
