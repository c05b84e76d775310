/*
 * Runs the store popup. On start it hides buttons according to two GameManager flags, and calls
 * ConsoliAds with index 4 unless AdsRemoved is the string "False". Each purchase button passes its
 * request to InAppPurchases and plays a click. The free-unlock button calls ConsoliAds with index
 * 1, then removes the lock on the screen named by GameManager.previousState and pops the store.
 * OnDisable clears both flags, so each flag affects only the next time the store opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store : BaseMenu {

	private static Store instance;

	// Use this for initialization
	void Start () {

		if (GameManager.Instance.storeBtnClicked) {
			getItFreeBtn.SetActive (false);
		}

		// Timer mode hides both the ads-free and free buttons and shows the countdown texts
		// instead.
		if (GameManager.Instance.timerLevelStoreCall) {
			adsFreeBtn.SetActive (false);
			getItFreeBtn.SetActive (false);
			this.itemUnlockTimer.gameObject.SetActive (true);
			timerLabel.gameObject.SetActive (true);
		}

		if (GameManager.Instance.gameStats.AdsRemoved.Equals ("False")) {

			ConsoliAds.Instance.Show (4);
			ConsoliAds.Instance.LoadInterstitial (4);
		}
	}

	// Update is called once per frame
	void Update () {
	}

	public void CloseBtnCallBack()
	{
		// The first child's scale transition plays in reverse. Invoke delays the pop by 0.5 s so
		// the animation can finish. Renaming PopStoreMenu would silently break this string-based
		// call.
		transform.GetChild(0).GetComponent<TransitionScale>().playReverse();
		Invoke("PopStoreMenu", 0.5f);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.click);
	}

	private void PopStoreMenu()
	{
		MenuManager.Instance.PopMenu();
	}

	public void UnlockItemsCallBack()
	{
		InAppPurchases.Instance.purchaseAllDecoration ();

		SoundManager.Instance.Play_OneShot (SoundManager.Instance.click);
	}

	public void UnlockLevelsCallBack()
	{
		InAppPurchases.Instance.purchaseAllLevels ();

		SoundManager.Instance.Play_OneShot (SoundManager.Instance.click);
	}

	public void UnlockEverthingsCallBack()
	{
		InAppPurchases.Instance.purchaseFullVersion ();
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.click);
	}

	public void RemoveAdsCallBack()
	{
		InAppPurchases.Instance.purchaseRemoveAds ();

		SoundManager.Instance.Play_OneShot (SoundManager.Instance.click);
	}

	public void RestoreBtnCallBack()
	{
		InAppPurchases.Instance.RestorePurchases ();

		SoundManager.Instance.Play_OneShot (SoundManager.Instance.click);
	}

	public void GetItForFreeBtnCallback()
	{
		if (GameManager.Instance.gameStats.AdsRemoved.Equals ("False")) {

			ConsoliAds.Instance.Show (1);
			ConsoliAds.Instance.LoadInterstitial (1);
		}

		// Only these four states have a lock button to clear. For any other previous state, the ad
		// still plays but the store stays open.
		if(GameManager.Instance.previousState == GameManager.GameState.Weeping)
		{
			Weeping.Instance.lockButton.SetActive (false);
			MenuManager.Instance.PopMenu ();
		}

		else if(GameManager.Instance.previousState == GameManager.GameState.Dressup)
		{
			DressUp.Instance.lockButton.SetActive (false);
			MenuManager.Instance.PopMenu ();
		}

		else if(GameManager.Instance.previousState == GameManager.GameState.RomanticDinner)
		{
			RomanticDinnerScreen.Instance.lockButton.SetActive (false);
			MenuManager.Instance.PopMenu ();
		}

		else if(GameManager.Instance.previousState == GameManager.GameState.MovieScene)
		{
			CinemaScene.Instance.lockButton.SetActive (false);
			MenuManager.Instance.PopMenu ();
		}
	}

	public GameObject getItFreeBtn;
	public GameObject adsFreeBtn;
	public Text itemUnlockTimer, timerLabel;

	void OnDisable()
	{
		// Reset on disable, so a later open from a different path starts with both flags false.
		GameManager.Instance.timerLevelStoreCall = false;
		GameManager.Instance.storeBtnClicked = false;
	}


	public static Store Instance
	{
		get
		{
			// The instance is found lazily and cached. The result is null if no active Store
			// exists in the scene.
			if(instance == null)
			{
				instance = FindObjectOfType<Store>();
			}

			return instance;
		}
	}

	private Store()
	{
		
	}
}
