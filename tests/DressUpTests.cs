/*
 * Tests the dress-up level through InteractableItem actions: rubbing the hair with a brush,
 * dropping thirteen items into the bag, spawning a copy on drop and opening a sub-menu, each item
 * built as an Image with its action set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using A = InteractableItem.ActionOnItem;

public class DressUpTests
{
    static DressUp L;

    static void Level()
    {
        L = Scene.Level<DressUp>(GameManager.GameState.Dressup);
    }

    static InteractableItem Item(A act, GameObject to = null)
    {
        var i = Scene.Add<Image>("I").gameObject.AddComponent<InteractableItem>();
        i.actionOnItem = act;
        // One object serves as drop base, rub target and spawn source, whichever the action reads.
        i.itemDropBase = i.itemToRub = i.itemToSpawn = to;
        Scene.Run(0.02f);
        return i;
    }

    [Fact]
    public void BrushingTheHairFinishesIt()
    {
        Level();
        var hair = L.messiHair;
        var b = Item(A.DragRubExit, hair);
        b.gameObject.AddComponent<TransitionMove>();
        b.name = "Brush";
        // So short that holding the brush on the hair completes the rub well inside the 1.2 s run.
        b.timeToCompleteRubbing = 0.02f;
        Scene.Add<Image>("Fill", b.barFiller = Scene.Go("Bar")).fillAmount = 0;
        hair.SetActive(true);
        Scene.Drag(b.gameObject, default, true);
        Scene.Touch(b.gameObject, hair, "OnTriggerStay2D");
        Scene.Run(1.2f);
        Assert.True(L.isHairUsed && L.taskCompleteParticle.activeSelf && !hair.activeSelf && !b.enabled);
        // The particle shown on finishing goes off within the next 2 s.
        Scene.Run(2);
        Assert.False(L.taskCompleteParticle.activeSelf);
    }

    [Fact]
    public void ThirteenBagItemsCompleteIt()
    {
        Level();
        L.BagSceneBtnCallBack();
        Assert.True(L.bagScene.activeSelf);
        var bag = Scene.Go("Bag");
        var spin = bag.AddComponent<TransitionRotate>();
        for (int n = 0; n < 13; n++)
        {
            var i = Item(A.SimpleDragDrop, bag);
            var go = i.gameObject;
            i.itemActiveOnCollision = Scene.Go("In", null, false);
            go.AddComponent<TransitionRotate>();
            Scene.Drag(go, default, true);
            // The bag spins during a drag and stops once the item has landed.
            Assert.True(spin.enabled);
            Scene.Touch(go, bag);
            Scene.Run(0.2f);
            Assert.True(!go.activeSelf && !spin.enabled && i.itemActiveOnCollision.activeSelf);
            // Only the thirteenth item shows the level-complete button, and the counter below is
            // back at zero.
            Assert.Equal(n == 12, L.levelCompleteButton.activeSelf);
        }
        Assert.Equal(0, GameManager.Instance.bagItemCounter);
        // With the level gone and the state set to Weeping, dragging an item named TissueDragable
        // plays TissueHand on the hand.
        Object.Destroy(L.gameObject);
        var h = Scene.Add<Animator>("H");
        Scene.Add<Weeping>("W").hand = h.gameObject;
        GameManager.Instance.currentState = GameManager.GameState.Weeping;
        var t = Item(A.DragRubExit);
        t.name = "TissueDragable";
        Scene.Drag(t.gameObject, default);
        Assert.Equal("TissueHand", h.state);
    }

    [Fact]
    public void DragDropSpawnsOneCopy()
    {
        Level();
        var b = Scene.Go("Base");
        b.transform.position = Vector3.one;
        var p = Scene.Go("P");
        p.tag = "Spawn";
        var i = Item(A.DragDrop, b);
        i.itemToSpawn = PlayerLoop.Prefab(p);
        Scene.Touch(i.gameObject, b);
        // A second touch on the same base must not spawn another copy; the one copy sits at the
        // base's position.
        Scene.Touch(i.gameObject, b);
        var c = Assert.Single(GameObject.FindGameObjectsWithTag("Spawn")).transform;
        Assert.Equal(Vector3.one, c.position);
    }

    [Fact]
    public void SubMenuOpensOnClickOnly()
    {
        Level();
        var i = Item(A.DragSubMenuAppear);
        var s = (i.subItemHolder = Scene.Go("Sub")).AddComponent<TransitionMove>();
        s.to = Vector3.one;
        s.runOnStart = false;
        var button = i.gameObject.AddComponent<Button>();
        // Dragging a DragSubMenuAppear item leaves it at zero; only the click moves the sub holder
        // to its target and locks the button.
        Scene.Drag(i.gameObject, Vector3.one, true);
        Assert.Equal(Vector3.zero, i.transform.position);
        ExecuteEvents.Execute<IPointerClickHandler>(i.gameObject, (h, e) => h.OnPointerClick(e));
        Scene.Run(1.1f);
        Assert.Equal(Vector3.one, s.transform.position);
        Assert.False(button.interactable);
    }
}
