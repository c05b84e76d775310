using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On each corn prefab of the popcorn game: a tap blasts the corn.
/// </summary>
public class PopCorn : MonoBehaviour, IPointerClickHandler {
    public void OnPointerClick(PointerEventData eventData) {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.popCorn);
        PopCornMiniGame.Instance.CheckCornsBlasted();
        Destroy(gameObject);
    }
}
