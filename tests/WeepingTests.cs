/*
 * Plays the Weeping level's care steps through simulated drags and trigger messages: tissue on
 * each eye, eye drops, brush, cotton, sponge. Level fills every GameObject field with a tweenable
 * Image with a collider and Animator, and Tool turns some into InteractableItems; the hand
 * Animator's state names the next hint. Steps must run in the shown order, since each finished
 * step shows the next tool or hint.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using A = InteractableItem.ActionOnItem;

public class WeepingTests
{
    /// <summary>
    /// The tissue tool, built on an extra child Image rather than a Weeping field.
    /// </summary>
    static GameObject T;

    static Weeping Level()
    {
        Scene.New();
        GameManager.Instance.currentState = GameManager.GameState.Weeping;
        var w = Scene.Add<Weeping>("Weeping");
        var g = w.gameObject;
        foreach (var f in typeof(Weeping).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            var o = Scene.Add<Image>(f.Name, g).gameObject;
            // Only the right eye's collider starts disabled; finishing the left eye with the
            // tissue is expected to turn it on.
            o.AddComponent<BoxCollider2D>().enabled = f.Name != "eyeCollider2";
            o.AddComponent<Animator>();
            var r = o.AddComponent<TransitionRotate>();
            r.runOnStart = false;
            r.to.z = 90;
            f.SetValue(w, o);
        }
        w.eyeCollider1.name = w.eyeCollider2.name = "Eye";
        T = Tool(Scene.Add<Image>("", g).gameObject, "TissueDragable", w.eyeCollider1).gameObject;
        Tool(w.dragableEyeDropBottleLeft, "bottle Left", w.eyeCollider1, A.SimpleDragDrop).enabled = false;
        Tool(w.dragableEyeDropBottle, "bottle Right", w.eyeCollider2, A.SimpleDragDrop);
        Tool(w.hairBrush, "Brush", w.messiHair);
        Tool(w.cottonDragable, "Cotton", w.eyeCollider1).enabled = false;
        Tool(w.spongeDragable, "Sponge", w.thirdDirtRemoveWithSponge).enabled = false;
        foreach (var o in new[] { w.dragableEyeDropBottle, w.hairBrush, w.levelCompleteButton, w.happyLips }) o.SetActive(false);
        g.transform.position = Vector3.one;
        Scene.Run(.02f);
        return w;
    }

    /// <summary>
    /// Each tool rubs and drops onto the same target, has a short timeToCompleteRubbing, keeps a
    /// hidden bar whose Image sits at child 0 of child 0 with fill 0, and carries a move tween to y
    /// = −99 that runs only when played.
    /// </summary>
    static InteractableItem Tool(GameObject o, string n, GameObject x, A a = A.DragRubExit)
    {
        o.name = n;
        var i = o.AddComponent<InteractableItem>();
        i.actionOnItem = a;
        i.itemToRub = i.itemDropBase = x;
        i.timeToCompleteRubbing = .02f;
        i.barFiller = Scene.Go("", o, false);
        Scene.Add<Image>("", i.barFiller).fillAmount = 0;
        i.itemActiveOnCollision = Scene.Go("", null, false);
        var m = o.AddComponent<TransitionMove>();
        m.runOnStart = false;
        m.to.y = -99;
        return i;
    }

    static void End(GameObject t) => t.GetComponent<InteractableItem>().OnEndDrag(null);

    /// <summary>
    /// The drag is begun and held so the item counts as dragged while the stay message and s
    /// seconds of frames run; the exit message ends contact but not the drag.
    /// </summary>
    static void Rub(GameObject t, GameObject x, float s = 2.2f)
    {
        Scene.Drag(t, default, true);
        Scene.Touch(t, x, "OnTriggerStay2D");
        Scene.Run(s);
        Scene.Touch(t, x, "OnTriggerExit2D");
    }

    [Fact]
    public void CareChainRunsToLevelComplete()
    {
        var w = Level();
        void Is(bool b, string h) { Assert.True(b); Assert.Equal(h, w.hand.GetComponent<Animator>().state); }
        GameObject L = w.dragableEyeDropBottleLeft, R = w.dragableEyeDropBottle, C = w.cottonDragable,
            E = w.eyeCollider1, F = w.eyeCollider2;
        Rub(T, E);
        // The rub leaves the tissue at its starting world position, the level root's.
        Assert.Equal(Vector3.one, T.transform.position);
        End(T);
        // Ending the first tissue drag counts one eye, swaps colliders to the right eye, hides the
        // first water and shows the completion particle.
        Is(w.eyeCounter == 1 && !E.GetComponent<BoxCollider2D>().enabled && F.GetComponent<BoxCollider2D>().enabled
            && !w.firstWaterRemoveWithTissue.activeSelf && w.taskCompleteParticle.activeSelf, "TissueHand1");
        Rub(T, F);
        Is(w.isTissueComplete && !T.GetComponent<InteractableItem>().enabled, "EyeHand");
        Scene.Drag(L, default, true);
        Scene.Touch(L, E);
        Assert.True(!L.activeSelf && L.GetComponent<InteractableItem>().itemActiveOnCollision.activeSelf);
        // Within 2.1 s of the drop the cap turns to 90°, the tissue moves off to y = −99 and the
        // right bottle appears.
        Scene.Run(2.1f);
        Is(w.eyeDropBottleCap.transform.localEulerAngles.z == 90 && T.transform.localPosition.y == -99 && R.activeSelf
            && !w.redEyeLeft.activeSelf && !w.taskCompleteParticle.activeSelf, "EyeHand2");
        Scene.Drag(R, default, true);
        Scene.Touch(R, F);
        // After the right drop the cap turns back to 0 and the "oh_god" clip plays before the
        // brush appears.
        Scene.Run(3.2f);
        Is(w.eyeDropBottleCap.transform.localEulerAngles.z == 0 && w.isEyeDropComplete && !w.redEyeRight.activeSelf
            && w.hairBrush.activeSelf && Scene.LastClip.name == "oh_god", "BrushHand");
        Rub(w.hairBrush, w.messiHair);
        Is(w.isCombComplete && !w.messiHair.activeSelf && w.goodHair.GetComponent<Image>().color.a == 255, "CottonHand");
        Rub(C, E);
        End(C);
        Is(w.eyeLinerCounter == 1, "CottonHand1");
        Rub(C, F);
        Is(w.isCottonComplete, "SpongHand");
        Rub(w.spongeDragable, w.thirdDirtRemoveWithSponge);
        Assert.True(w.isSpongeComplete && w.happyLips.activeSelf && !w.sadLips.activeSelf
            && w.levelCompleteButton.activeSelf);
    }

    [Fact]
    public void LeavingKeepsFillAndUnheldRubNeverCompletes()
    {
        var w = Level();
        // The bar Image Tool placed at child 0 of child 0.
        var f = T.transform.GetChild(0).GetChild(0).GetComponent<Image>();
        Rub(T, w.eyeCollider1, .5f);
        var a = f.fillAmount;
        Scene.Run(.5f);
        // Leaving the eye keeps the fill reached, over .4, without draining.
        Assert.True(a > .4f && a == f.fillAmount);
        Scene.Touch(T, w.eyeCollider1, "OnTriggerStay2D");
        End(T);
        Scene.Run(2);
        // With the drag released, one stay message lets the fill run past 1 over 2 s, yet no eye
        // is counted.
        Assert.True(f.fillAmount > 1 && w.eyeCounter == 0);
    }
}
