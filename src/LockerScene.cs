using UnityEngine;

/// <summary>
/// The locker level: a chain of drops, then the secret letter's four pieces.
/// </summary>
public class LockerScene : BaseMenu
{
    static LockerScene instance;
    public GameObject tissueHand, keyHand, bottleHand, bookHand, appleHand, letterHand, letterCombineHand;
    // Each is enabled when the step before it is done.
    public InteractableItem key, bottle, book, apple, letter;
    public GameObject taskCompleteParticle, letterTaskBG, letterPiecesParent, hoodyChat;
    public int letterPieces;

    public static LockerScene Instance { get { return instance == null ? instance = FindObjectOfType<LockerScene>() : instance; } }
}
