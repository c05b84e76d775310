/*
 * Makes a UI element draggable and reacts when it is dropped on or rubbed against another object.
 * The reaction is chosen by actionOnItem, then by GameManager state or level name, then by the
 * GameObject's own name. Drag handlers move the item under the pointer on the tagged Canvas, snap
 * it back to its recorded start position on release, and toggle hint hands and tints. Trigger
 * callbacks either act once on a drop base, or, for DragRubExit, tick a fill bar while the item is
 * dragged across a rub target. A full bar completes the current task step by changing the shared
 * Weeping, DressUp, LockerScene and SoundManager singletons and unlocking the next tool; later
 * steps run through Invoke by method-name string, so those private methods must keep their exact
 * names.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// Unity's EventSystem calls the pointer handlers. The 2D trigger callbacks below also need a
/// Collider2D set as a trigger on this object and a Rigidbody2D on one side of each contact.
/// </summary>
public class InteractableItem : MonoBehaviour,IDragHandler,IBeginDragHandler,IEndDragHandler,IPointerClickHandler
{
	/// <summary>
	/// Chooses which handlers act: DragSubMenuAppear reacts only to clicks and ignores drags,
	/// DragRubExit is handled only in OnTriggerStay2D and OnTriggerExit2D, and DragDrop and
	/// SimpleDragDrop are handled once, in OnTriggerEnter2D.
	/// </summary>
	public enum ActionOnItem
	{
		DragDrop,
		DragRubExit,
		DragSubMenuAppear,
		RemoveAddItems,
		SimpleDragDrop
	}

	public ActionOnItem actionOnItem;

	public enum CURRENTMODE
	{
		DragDrop, DragRubExit,
		DragSubMenuAppear,
		RemoveAddItems,
	}

	public CURRENTMODE current_mod;
	 
	/// <summary>
	/// Captured in OnBeginDrag and restored on drag end, after a finished rub and in
	/// RemoveEyeDropBottle2; until the first drag it holds Vector3.zero.
	/// </summary>
	Vector3 startPosition;
	/// <summary>
	/// Cloned by DragDrop; in the DressUpWin level its TransitionRotate is switched on while
	/// dragging and off on release.
	/// </summary>
	public GameObject itemToSpawn;
	/// <summary>
	/// Matched only by GameObject name, so any collider whose object shares this name counts as the
	/// drop base.
	/// </summary>
	public GameObject itemDropBase;
	/// <summary>
	/// Also matched by name; this is the object that DragRubExit rubs against.
	/// </summary>
	public GameObject itemToRub;
	public GameObject subItemHolder;
	/// <summary>
	/// Latch that lets a drop act at most once for this component; nothing in this class clears it.
	/// </summary>
	bool isItemInstantiated;
	/// <summary>
	/// Canvas-local point written by ScreenPointToLocalPointInRectangle on each drag event.
	/// </summary>
	Vector2 pos;
	Canvas myCanvas;
	/// <summary>
	/// OnTriggerStay2D fires on every physics step while overlapping, so this flag keeps the
	/// repeating fill and the per-contact fade from being started again until OnTriggerExit2D
	/// clears it.
	/// </summary>
	bool isRubbing;

	/// <summary>
	/// Its first child must carry an Image whose fillAmount is used as the progress value.
	/// </summary>
	public GameObject barFiller;
	/// <summary>
	/// Interval between fill ticks, not the total duration: one tick activates the bar, then each
	/// tick adds 0.02, so about 50 more ticks are needed; with 0.1 a full bar takes roughly 5
	/// seconds of rubbing.
	/// </summary>
	public float timeToCompleteRubbing;

	/// <summary>
	/// Shown in place of this item when a SimpleDragDrop lands, and hidden again later by the
	/// eye-drop callbacks.
	/// </summary>
	public GameObject itemActiveOnCollision;
	/// <summary>
	/// True from the first OnDrag until OnEndDrag, so an item that only overlaps the target without
	/// being dragged neither starts a rub nor completes one.
	/// </summary>
	bool userRub;

	void Start ()
	{
		// An object tagged "Canvas" must exist when Start runs; otherwise GetComponent is called
		// on null and every later drag fails.
		myCanvas = GameObject.FindGameObjectWithTag ("Canvas").GetComponent<Canvas> ();
	}
	
	void Update ()
	{
	}

	/// <summary>
	/// Acts only in DragSubMenuAppear mode: it plays the sub menu's TransitionMove forward and
	/// disables this object's Button, which is never re-enabled here. A Button component is
	/// required.
	/// </summary>
	public void OnPointerClick (PointerEventData eventData)
	{
		if (actionOnItem == ActionOnItem.DragSubMenuAppear)
		{
			if (subItemHolder != null) {
				subItemHolder.GetComponent<TransitionMove> ().playForward ();
				GetComponent<Button> ().interactable = false;
			}
		}
	}

	/// <summary>
	/// Records the return position, then, chosen by scene state and this object's name, hides the
	/// hint hand and restores full opacity. Renaming an object in the hierarchy silently drops it
	/// out of these branches.
	/// </summary>
	public void OnBeginDrag (PointerEventData eventData)
	{
		if (actionOnItem != ActionOnItem.DragSubMenuAppear) {

			startPosition = GetComponent<RectTransform> ().position;
			// Both eye-drop bottles open the shared cap with its TransitionRotate; OnEndDrag plays
			// it in reverse.
			if (GameManager.Instance.currentState == GameManager.GameState.Weeping) {
				if (transform.name == "TissueDragable") {
					// Alpha 255 undoes the near-transparent alpha of 1 that OnEndDrag sets, so the
					// tool is only fully visible while held.
					gameObject.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
					Weeping.Instance.hand.SetActive (false);

				}
				if (transform.name == "bottle Right") {
					Weeping.Instance.eyeDropBottleCap.GetComponent<TransitionRotate> ().playForward ();
					Weeping.Instance.hand.SetActive (false);
				}

				if (transform.name == "bottle Left") {
					Weeping.Instance.eyeDropBottleCap.GetComponent<TransitionRotate> ().playForward ();
					Weeping.Instance.hand.SetActive (false);
				}
				if (transform.name == "Brush") {
					gameObject.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
					Weeping.Instance.hand.SetActive (false);
				}
				if (transform.name == "Cotton") {
					gameObject.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
					Weeping.Instance.hand.SetActive (false);
				}
				if (transform.name == "Sponge") {
					gameObject.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
					Weeping.Instance.hand.SetActive (false);
				}
			} else if (GameManager.Instance.currentState == GameManager.GameState.Dressup) {
				if (transform.name == "Brush") {
					gameObject.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
				}
			} else if (GameManager.Instance.currentState == GameManager.GameState.LockerScene) {
				if (transform.name == "tissue") {
					LockerScene.Instance.tissueHand.SetActive (false);
				} else if (transform.name == "key") {
					LockerScene.Instance.keyHand.SetActive (false);
				} else if (transform.name == "bottle") {
					LockerScene.Instance.bottleHand.SetActive (false);
				} else if (transform.name == "book Landing 2") {
					LockerScene.Instance.bookHand.SetActive (false);
				} else if (transform.name == "apple") {
					LockerScene.Instance.appleHand.SetActive (false);
				} else if (transform.name == "1" || transform.name == "2" || transform.name == "3" || transform.name == "4") {
					LockerScene.Instance.letterCombineHand.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Follows Input.mousePosition rather than eventData.position. It converts the screen point to
	/// canvas-local space and back to world space, so the item tracks the pointer in whatever
	/// render mode the canvas uses.
	/// </summary>
	public void OnDrag (PointerEventData eventData)
	{
		if (actionOnItem != ActionOnItem.DragSubMenuAppear) {
			RectTransformUtility.ScreenPointToLocalPointInRectangle (myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
			userRub = true;

			transform.position = myCanvas.transform.TransformPoint (pos);

			// Moving to last sibling draws the item above the other children of its parent.
			if (GameManager.Instance.currentLevelName == "DressUpWin") {
				transform.SetAsLastSibling ();
				itemToSpawn.GetComponent<TransitionRotate> ().enabled = true;
			}
		}
	}

	/// <summary>
	/// userRub is cleared before the mode check, so even a DragSubMenuAppear item stops counting as
	/// rubbing. The snap back runs even when the drop has already hidden this object.
	/// </summary>
	public void OnEndDrag (PointerEventData eventData)
	{
		userRub = false;
		if (actionOnItem != ActionOnItem.DragSubMenuAppear) {
			GetComponent<RectTransform> ().position = startPosition;

			if (GameManager.Instance.currentLevelName == "DressUpWin") {
				itemToSpawn.GetComponent<TransitionRotate> ().enabled = false;
			} else if (GameManager.Instance.currentState == GameManager.GameState.Weeping) {
				if (transform.name == "TissueDragable") {
					// Alpha 1 out of 255 leaves the tool nearly invisible while the hint hand
					// animates the next move.
					gameObject.GetComponent<Image> ().color = new Color32 (255, 255, 255, 1);
					// eyeCounter reaches 1 after the first eye is wiped, so the hint moves to the
					// second eye's animation.
					if (Weeping.Instance.eyeCounter == 1) {
						Weeping.Instance.hand.SetActive (true);
						Weeping.Instance.hand.GetComponent<Animator> ().Play ("TissueHand1");
					} else {
						Weeping.Instance.hand.SetActive (true);
						Weeping.Instance.hand.GetComponent<Animator> ().Play ("TissueHand");
					}
				}
				if (transform.name == "bottle Left") {
					Weeping.Instance.eyeDropBottleCap.GetComponent<TransitionRotate> ().playReverse ();
					Weeping.Instance.hand.SetActive (true);
					Weeping.Instance.hand.GetComponent<Animator> ().Play ("EyeHand");
				}
				if (transform.name == "bottle Right") {
					Weeping.Instance.eyeDropBottleCap.GetComponent<TransitionRotate> ().playReverse ();
					Weeping.Instance.hand.SetActive (true);
					Weeping.Instance.hand.GetComponent<Animator> ().Play ("EyeHand2");
				}
				if (transform.name == "Brush") {
					gameObject.GetComponent<Image> ().color = new Color32 (255, 255, 255, 1);
					Weeping.Instance.hand.SetActive (true);
					Weeping.Instance.hand.GetComponent<Animator> ().Play ("BrushHand");
				}
				if (transform.name == "Cotton") {
					gameObject.GetComponent<Image> ().color = new Color32 (255, 255, 255, 1);
					// eyeLinerCounter works like eyeCounter: above 0, the first eyeliner mark is
					// already removed.
					if (Weeping.Instance.eyeLinerCounter > 0) {
						Weeping.Instance.hand.SetActive (true);
						Weeping.Instance.hand.GetComponent<Animator> ().Play ("CottonHand1");
					} else {
						Weeping.Instance.hand.SetActive (true);
						Weeping.Instance.hand.GetComponent<Animator> ().Play ("CottonHand");
					}
				}
				if (transform.name == "Sponge") {
					gameObject.GetComponent<Image> ().color = new Color32 (255, 255, 255, 1);
					Weeping.Instance.hand.SetActive (true);
					Weeping.Instance.hand.GetComponent<Animator> ().Play ("SpongHand");
				}
			} else if (GameManager.Instance.currentState == GameManager.GameState.Dressup) {
				if (transform.name == "Brush") {
					gameObject.GetComponent<Image> ().color = new Color32 (255, 255, 255, 1);
				}
			} else if (GameManager.Instance.currentState == GameManager.GameState.LockerScene) {
				if (transform.name == "tissue") {
					LockerScene.Instance.tissueHand.SetActive (true);
				} else if (transform.name == "key") {
					LockerScene.Instance.keyHand.SetActive (true);
				} else if (transform.name == "bottle") {
					LockerScene.Instance.bottleHand.SetActive (true);
				} else if (transform.name == "book Landing 2") {
					LockerScene.Instance.bookHand.SetActive (true);
				} else if (transform.name == "apple") {
					LockerScene.Instance.appleHand.SetActive (true);
				} else if (transform.name == "1" || transform.name == "2" || transform.name == "3" || transform.name == "4") {
					LockerScene.Instance.letterCombineHand.SetActive (true);
				}
			}
		}
	}

	/// <summary>
	/// DragRubExit items return at once, so resting on a rub target never triggers the drop logic.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other)
	{
		if (actionOnItem == ActionOnItem.DragRubExit) {
			return;
		}
		if (other.gameObject.name == itemDropBase.name && actionOnItem == ActionOnItem.DragDrop && !isItemInstantiated) {
			isItemInstantiated = true;

			// Instantiate with no parent puts the copy at the scene root; its scale is then forced
			// to one.
			GameObject temp = Instantiate (itemToSpawn, itemDropBase.transform.position, Quaternion.identity);
			temp.transform.localScale = Vector3.one;
		}

		if (other.gameObject.name == itemDropBase.name && actionOnItem == ActionOnItem.SimpleDragDrop && !isItemInstantiated) {
			isItemInstantiated = true;



			// In DressUpWin the item rotates, and 0.2 seconds later WaitForDeactive hides it and
			// counts it as packed.
			if (GameManager.Instance.currentLevelName == "DressUpWin") {
				gameObject.GetComponent<TransitionRotate> ().playForward ();
				Invoke ("WaitForDeactive", 0.2f);
			} else if (GameManager.Instance.currentState == GameManager.GameState.Weeping) {
				// The bottle hides itself and shows its pouring pose; 2 seconds later the matching
				// RemoveEyeDropBottle callback continues the sequence. The right bottle also turns
				// off the second eye collider so it cannot be dropped on again.
				if (transform.name == "bottle Left") {
					Invoke ("RemoveEyeDropBottle", 2f);
					gameObject.SetActive (false);
					itemActiveOnCollision.SetActive (true);
				} else if (transform.name == "bottle Right") {
					Invoke ("RemoveEyeDropBottle2", 2f);
					gameObject.SetActive (false);
					itemActiveOnCollision.SetActive (true);
					Weeping.Instance.eyeCollider2.GetComponent<BoxCollider2D> ().enabled = false;

				}
			} else if (GameManager.Instance.currentState == GameManager.GameState.LockerScene) {
				// The result object appears, and both the dragged item and its drop target are
				// hidden.
				itemActiveOnCollision.SetActive (true);
				gameObject.SetActive (false);
				other.gameObject.SetActive (false);
				// Pieces are counted only while the letter task background is active; the fourth
				// one resets the count to 0, hides the pieces and opens the chat 3 seconds later.
				if (LockerScene.Instance.letterTaskBG.activeInHierarchy) {
					LockerScene.Instance.letterPieces++;
					if (LockerScene.Instance.letterPieces == 4) {
						LockerScene.Instance.letterPieces = 0;
						LockerScene.Instance.letterPiecesParent.SetActive (false);
						Invoke ("SecretChatWithHoody", 3f);
					}
				}
				// Locker tasks form a chain, tissue, key, bottle, book, apple, letter: each
				// finished step hides its own hint, shows the next hint, enables the next item,
				// and plays a particle burst that ParticelDeactiveLocker hides 2 seconds later.
				if (transform.name == "tissue") {
					LockerScene.Instance.tissueHand.SetActive (false);
					LockerScene.Instance.keyHand.SetActive (true);
					LockerScene.Instance.key.enabled = true;
					LockerScene.Instance.taskCompleteParticle.SetActive(true);
					SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
					Invoke ("ParticelDeactiveLocker", 2f);
				} else if (transform.name == "key") {
					LockerScene.Instance.keyHand.SetActive (false);
					LockerScene.Instance.bottleHand.SetActive (true);
					LockerScene.Instance.bottle.enabled = true;
					LockerScene.Instance.taskCompleteParticle.SetActive(true);
					SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
					Invoke ("ParticelDeactiveLocker", 2f);
				} else if (transform.name == "bottle") {
					LockerScene.Instance.bottleHand.SetActive (false);
					LockerScene.Instance.bookHand.SetActive (true);
					LockerScene.Instance.book.enabled = true;
					LockerScene.Instance.taskCompleteParticle.SetActive(true);
					SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
					Invoke ("ParticelDeactiveLocker", 2f);
				} else if (transform.name == "book Landing 2") {
					LockerScene.Instance.bookHand.SetActive (false);
					LockerScene.Instance.appleHand.SetActive (true);
					LockerScene.Instance.apple.enabled = true;
					LockerScene.Instance.taskCompleteParticle.SetActive(true);
					SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
					Invoke ("ParticelDeactiveLocker", 2f);
				} else if (transform.name == "apple") {
					LockerScene.Instance.appleHand.SetActive (false);
					LockerScene.Instance.letterHand.SetActive (true);
					LockerScene.Instance.letter.enabled = true;
					LockerScene.Instance.taskCompleteParticle.SetActive(true);
					SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
					Invoke ("ParticelDeactiveLocker", 2f);
				} else if (transform.name == "1" || transform.name == "2" || transform.name == "3" || transform.name == "4") {
					LockerScene.Instance.letterCombineHand.SetActive (false);
					LockerScene.Instance.taskCompleteParticle.SetActive(true);
					SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
					Invoke ("ParticelDeactiveLocker", 2f);
				}
			}
		}
	}

	void ParticelDeactiveLocker(){
		LockerScene.Instance.taskCompleteParticle.SetActive(false);
	}

	/// <summary>
	/// The unlock is stored as the text "False", so whatever reads IsLevel4locked must compare
	/// strings.
	/// </summary>
	void SecretChatWithHoody(){
		LockerScene.Instance.hoodyChat.SetActive(true);
		GameManager.Instance.gameStats.IsLevel4locked = "False";
	}

	/// <summary>
	/// Starts a rub only for the named target in DragRubExit mode while the user is dragging.
	/// InvokeRepeating with delay 0 ticks StartFillingBar at once and then every
	/// timeToCompleteRubbing seconds.
	/// </summary>
	void OnTriggerStay2D (Collider2D other)
	{
		if (other.name == itemToRub.name && actionOnItem == ActionOnItem.DragRubExit && !isRubbing && userRub) {
			isRubbing = true;
			InvokeRepeating ("StartFillingBar", 0, timeToCompleteRubbing);

			// Everything below sits inside the !isRubbing guard, so each fade step runs once per
			// new contact, not on every physics step. Three separate touches lower an alpha by
			// 0.09 in total.
			if (GameManager.Instance.currentState == GameManager.GameState.Weeping) {
				if (transform.name == "TissueDragable") {
					// A new rub sound starts only when the one-shot source is idle, so repeated
					// contacts don't stack the sound.
					if (!SoundManager.Instance.oneshot.isPlaying) {
						SoundManager.Instance.Play_OneShot (SoundManager.Instance.tissueRub);
					}
					if (Weeping.Instance.eyeCounter == 0) {
						// Color is a struct, so the value is read, changed and written back;
						// changing the copy alone would not affect the Image.
						Color tmpColor = Weeping.Instance.firstWaterRemoveWithTissue.GetComponent<Image> ().color;
						tmpColor.a -= .03f;
						Weeping.Instance.firstWaterRemoveWithTissue.GetComponent<Image> ().color = tmpColor;

						if (Weeping.Instance.firstWaterRemoveWithTissue.GetComponent<Image> ().color.a == 1) {
							other.gameObject.SetActive (false);
							GetComponent<RectTransform> ().position = startPosition;

						}

					} else if (Weeping.Instance.eyeCounter == 1) {
						Color tmpColor = Weeping.Instance.secondWaterRemoveWithTissue.GetComponent<Image> ().color;
						tmpColor.a -= .03f;
						Weeping.Instance.secondWaterRemoveWithTissue.GetComponent<Image> ().color = tmpColor;
					}

				}
				if (transform.name == "Brush") {
					if (!SoundManager.Instance.oneshot.isPlaying) {
						SoundManager.Instance.Play_OneShot (SoundManager.Instance.tissueRub);
					}
					// Brushing crossfades the hair: the messy layer loses 0.03 alpha and the tidy
					// layer gains 0.03 per contact.
					Color tmpColor = Weeping.Instance.messiHair.GetComponent<Image> ().color;
					tmpColor.a -= .03f;
					Weeping.Instance.messiHair.GetComponent<Image> ().color = tmpColor;

					Color tmpColor2 = Weeping.Instance.goodHair.GetComponent<Image> ().color;
					tmpColor2.a += .03f;
					Weeping.Instance.goodHair.GetComponent<Image> ().color = tmpColor2;
				}

				if (transform.name == "Cotton") {
					if (!SoundManager.Instance.oneshot.isPlaying) {
						SoundManager.Instance.Play_OneShot (SoundManager.Instance.tissueRub);
					}
					if (Weeping.Instance.eyeLinerCounter == 0) {
						Color tmpColor = Weeping.Instance.firstEyeLinerRemoveWithCotton.GetComponent<Image> ().color;
						tmpColor.a -= .03f;
						Weeping.Instance.firstEyeLinerRemoveWithCotton.GetComponent<Image> ().color = tmpColor;

						if (Weeping.Instance.firstEyeLinerRemoveWithCotton.GetComponent<Image> ().color.a == 1) {
							other.gameObject.SetActive (false);
							GetComponent<RectTransform> ().position = startPosition;

						}

					} else if (Weeping.Instance.eyeLinerCounter == 1) {
						Color tmpColor = Weeping.Instance.secondEyeLinerRemoveWithCotton.GetComponent<Image> ().color;
						tmpColor.a -= .03f;
						Weeping.Instance.secondEyeLinerRemoveWithCotton.GetComponent<Image> ().color = tmpColor;
					}

				}
				if (transform.name == "Sponge") {
					if (!SoundManager.Instance.oneshot.isPlaying) {
						SoundManager.Instance.Play_OneShot (SoundManager.Instance.tissueRub);
					}
					Color tmpColor = Weeping.Instance.thirdDirtRemoveWithSponge.GetComponent<Image> ().color;
					tmpColor.a -= .03f;
					Weeping.Instance.thirdDirtRemoveWithSponge.GetComponent<Image> ().color = tmpColor;
					
				}
			} else if (GameManager.Instance.currentState == GameManager.GameState.Dressup) {
				if (transform.name == "Brush") {
					if (!SoundManager.Instance.oneshot.isPlaying) {
						SoundManager.Instance.Play_OneShot (SoundManager.Instance.tissueRub);
					}
					Color tmpColor = DressUp.Instance.messiHair.GetComponent<Image> ().color;
					tmpColor.a -= .03f;
					DressUp.Instance.messiHair.GetComponent<Image> ().color = tmpColor;

					Color tmpColor2 = DressUp.Instance.goodHair.GetComponent<Image> ().color;
					tmpColor2.a += .03f;
					DressUp.Instance.goodHair.GetComponent<Image> ().color = tmpColor2;

				}

			}
		}
	}

	/// <summary>
	/// Stops the ticking but leaves the bar's fill unchanged, so the next contact carries on from
	/// the same progress.
	/// </summary>
	void OnTriggerExit2D (Collider2D other)
	{
		if (other.name == itemToRub.name && actionOnItem == ActionOnItem.DragRubExit) {
			isRubbing = false;
			CancelInvoke ("StartFillingBar");
		}
	}

	/// <summary>
	/// Invoked by name 2 seconds after each Weeping step completes.
	/// </summary>
	void ParticelDeactive(){
		
		Weeping.Instance.taskCompleteParticle.SetActive(false);
		Weeping.Instance.taskListButtonParticle.SetActive(false);
	}
	void ParticelDeactiveForDressUp(){
		DressUp.Instance.taskCompleteParticle.SetActive(false);
		DressUp.Instance.taskListButtonParticle.SetActive(false);
	}

	/// <summary>
	/// Each tick first shows the bar if it is hidden, otherwise adds 0.02. A fill of 1 or more
	/// while still dragging finishes the task: it stops the ticking, resets the bar after 0.2
	/// seconds, snaps the item back and runs the branch for the current scene and tool.
	/// </summary>
	void StartFillingBar ()
	{
		if (!barFiller.activeInHierarchy) {
			barFiller.SetActive (true);
		} else {
			barFiller.transform.GetChild (0).GetComponent<Image> ().fillAmount += 0.02f;
			if (barFiller.transform.GetChild (0).GetComponent<Image> ().fillAmount >= 1 && userRub) {
				CancelInvoke ("StartFillingBar");
				Invoke ("ResetBarFiller", 0.2f);
				GetComponent<RectTransform> ().position = startPosition;



				if (GameManager.Instance.currentState == GameManager.GameState.Weeping) {
					if (transform.name == "TissueDragable") {
						// The tissue wipes two eyes. With eyeCounter at 0 it counts the first eye
						// and switches the colliders from eye one to eye two. Above 0 it finishes:
						// it unlocks the left eye-drop bottle, re-enables eye one's collider for
						// the drops and marks the tissue task done.
						if (Weeping.Instance.eyeCounter > 0) {


							Weeping.Instance.dragableEyeDropBottleLeft.GetComponent<InteractableItem> ().enabled = true;
							Weeping.Instance.secondWaterRemoveWithTissue.SetActive (false);
							gameObject.GetComponent<TransitionMove> ().playForward ();
							// Disabling this component stops the EventSystem from delivering
							// further drag and click events to it, and the TransitionMove above
							// moves the tool off.
							gameObject.GetComponent<InteractableItem> ().enabled = false;
							SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
							Weeping.Instance.hand.SetActive (true);
							Weeping.Instance.eyeCollider1.SetActive (true);
							Weeping.Instance.eyeCollider1.GetComponent<BoxCollider2D> ().enabled = true;
							Weeping.Instance.hand.GetComponent<Animator> ().Play ("EyeHand");
							Weeping.Instance.isTissueComplete = true;
							Weeping.Instance.taskCompleteParticle.SetActive (true);
							Weeping.Instance.taskListButtonParticle.SetActive (true);
							SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
							Invoke ("ParticelDeactive", 2f);
							Weeping.Instance.tasklistButton.GetComponent<TransitionRotate>().playForward();


						} else {
							Weeping.Instance.taskCompleteParticle.SetActive (true);
							Weeping.Instance.taskListButtonParticle.SetActive (true);
							SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
							Invoke ("ParticelDeactive", 2f);
							Weeping.Instance.eyeCounter++;
							Weeping.Instance.eyeCollider1.GetComponent<BoxCollider2D> ().enabled = false;
							Weeping.Instance.eyeCollider2.GetComponent<BoxCollider2D> ().enabled = true;

							Weeping.Instance.firstWaterRemoveWithTissue.SetActive (false);
						}

					}


					// The brush completes in one rub: it hides the messy hair, makes the tidy hair
					// opaque, unlocks the eye-drop bottle and the cotton, and points the hint at
					// the cotton.
					if (transform.name == "Brush") {
						Weeping.Instance.dragableEyeDropBottle.GetComponent<InteractableItem> ().enabled = true;
						Weeping.Instance.messiHair.SetActive (false);
						Color color = Weeping.Instance.goodHair.GetComponent<Image> ().color;
						color.a = 255;
						Weeping.Instance.goodHair.GetComponent<Image> ().color = color;
						Weeping.Instance.cottonDragable.GetComponent<InteractableItem> ().enabled = true;
						Weeping.Instance.isCombComplete = true;
						Weeping.Instance.taskCompleteParticle.SetActive (true);
						Weeping.Instance.taskListButtonParticle.SetActive (true);
						Invoke ("ParticelDeactive", 2f);
						Weeping.Instance.tasklistButton.GetComponent<TransitionRotate>().playForward();
						gameObject.GetComponent<TransitionMove> ().playForward ();
						gameObject.GetComponent<InteractableItem> ().enabled = false;
						SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
						Weeping.Instance.hand.SetActive (true);
						Weeping.Instance.hand.GetComponent<Animator> ().Play ("CottonHand");
						

					}

					// Same two-pass pattern as the tissue, counted with eyeLinerCounter; the
					// second pass unlocks the sponge.
					if (transform.name == "Cotton") {
						if (Weeping.Instance.eyeLinerCounter > 0) {
							Weeping.Instance.secondEyeLinerRemoveWithCotton.SetActive (false);
							Weeping.Instance.spongeDragable.GetComponent<InteractableItem> ().enabled = true;
							gameObject.GetComponent<TransitionMove> ().playForward ();
							gameObject.GetComponent<InteractableItem> ().enabled = false;
							SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
							Weeping.Instance.hand.SetActive (true);
							Weeping.Instance.isCottonComplete = true;
							Weeping.Instance.taskCompleteParticle.SetActive (true);
							SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
							Weeping.Instance.taskListButtonParticle.SetActive (true);
							Invoke ("ParticelDeactive", 2f);
							Weeping.Instance.tasklistButton.GetComponent<TransitionRotate>().playForward();
							Weeping.Instance.hand.GetComponent<Animator> ().Play ("SpongHand");

						} else {
							Weeping.Instance.taskCompleteParticle.SetActive (true);
							Weeping.Instance.taskListButtonParticle.SetActive (true);
							SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
							Invoke ("ParticelDeactive", 2f);
							Weeping.Instance.eyeLinerCounter++;
							Weeping.Instance.eyeCollider1.GetComponent<BoxCollider2D> ().enabled = false;
							Weeping.Instance.eyeCollider2.GetComponent<BoxCollider2D> ().enabled = true;
							Weeping.Instance.firstEyeLinerRemoveWithCotton.SetActive (false);
						}

						
					}

					// The sponge is the last Weeping step: it shows the level-complete button,
					// swaps sad lips for happy ones and hides the hint hand.
					if (transform.name == "Sponge") {
						Weeping.Instance.thirdDirtRemoveWithSponge.SetActive (false);
						gameObject.GetComponent<TransitionMove> ().playForward ();
						gameObject.GetComponent<InteractableItem> ().enabled = false;
						Weeping.Instance.levelCompleteButton.SetActive (true);
						SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
						Weeping.Instance.happyLips.SetActive (true);
						Weeping.Instance.sadLips.SetActive (false);
						Weeping.Instance.hand.SetActive (false);
						Weeping.Instance.isSpongeComplete = true;
						Weeping.Instance.taskCompleteParticle.SetActive (true);
						Weeping.Instance.taskListButtonParticle.SetActive (true);
						Invoke ("ParticelDeactive", 2f);
						Weeping.Instance.tasklistButton.GetComponent<TransitionRotate>().playForward();
					}

				} else if (GameManager.Instance.currentState == GameManager.GameState.Dressup) {
					// DressUp version of the brush: it ends the hair task and marks isHairUsed,
					// and a separate callback clears its particles.
					if (transform.name == "Brush") {
						DressUp.Instance.messiHair.SetActive (false);
						Color color = DressUp.Instance.goodHair.GetComponent<Image> ().color;
						color.a = 255;
						DressUp.Instance.goodHair.GetComponent<Image> ().color = color;
						gameObject.GetComponent<TransitionMove> ().playForward ();
						gameObject.GetComponent<InteractableItem> ().enabled = false;
						DressUp.Instance.taskCompleteParticle.SetActive (true);
						DressUp.Instance.taskListButtonParticle.SetActive (true);
						DressUp.Instance.isHairUsed = true;
						SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
						Invoke ("ParticelDeactiveForDressUp", 2f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Empties and hides the bar, so the next rub begins again with the activation tick.
	/// </summary>
	void ResetBarFiller ()
	{
		barFiller.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0;
		barFiller.SetActive (false);
	}

	/// <summary>
	/// bagItemCounter lives on GameManager and is shared by every item. The thirteenth packed item
	/// ends the bag scene and resets the count to 0. The exact equality depends on each item
	/// counting once, which isItemInstantiated ensures.
	/// </summary>
	void WaitForDeactive ()
	{
		
		GameManager.Instance.bagItemCounter++;
		itemActiveOnCollision.SetActive (true);
		itemToSpawn.GetComponent<TransitionRotate> ().enabled = false;
		gameObject.SetActive (false);
		if (GameManager.Instance.bagItemCounter == 13) {
			DressUp.Instance.BagSceneComplete ();
			GameManager.Instance.bagItemCounter = 0;
		}
	}

	/// <summary>
	/// Runs 2 seconds after the left bottle lands: it removes the pouring pose, clears the left red
	/// eye, shows the draggable bottle again and points the hint at the right eye.
	/// </summary>
	void RemoveEyeDropBottle(){
		itemActiveOnCollision.SetActive (false);
		Weeping.Instance.dragableEyeDropBottle.SetActive (true);
		Weeping.Instance.redEyeLeft.SetActive (false);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
		Weeping.Instance.hand.SetActive (true);
		Weeping.Instance.hand.GetComponent<Animator> ().Play ("EyeHand2");
	}

	/// <summary>
	/// Runs 2 seconds after the right bottle lands and closes the eye-drop task. The bottle comes
	/// back with dragging disabled, the cap closes and the hair brush appears with its hint.
	/// </summary>
	void RemoveEyeDropBottle2(){
		Weeping.Instance.taskCompleteParticle.SetActive (true);
		Weeping.Instance.taskListButtonParticle.SetActive (true);
		Invoke ("ParticelDeactive", 2f);
		Weeping.Instance.tasklistButton.GetComponent<TransitionRotate> ().playForward ();
		Weeping.Instance.isEyeDropComplete = true;
		Weeping.Instance.dragableEyeDropBottle.SetActive (true);
		GetComponent<RectTransform> ().position = startPosition;
		Weeping.Instance.dragableEyeDropBottle.GetComponent<InteractableItem> ().enabled = false;
		Weeping.Instance.eyeDropBottleCap.GetComponent<TransitionRotate> ().playReverse ();
		itemActiveOnCollision.SetActive (false);
		Weeping.Instance.hairBrush.SetActive (true);
		Weeping.Instance.redEyeRight.SetActive (false);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.sparkles);
		Weeping.Instance.hand.SetActive (true);
		Weeping.Instance.hand.GetComponent<Animator> ().Play ("BrushHand");
		// The extra sound comes 0.7 seconds after the sparkle.
		Invoke ("PlayOhSound", 0.7f);

	}

	void PlayOhSound ()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.oh_god);
	}
}
