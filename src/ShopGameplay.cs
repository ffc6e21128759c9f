/*
 * Runs one round of the shop minigame. It picks a random five-item checklist and slides it in;
 * hiding it shows the HUD and starts the progress bar, after which taps put items into a cart that
 * holds at most six. When progress ends, Update starts a chain of iTween oncomplete callbacks that
 * run in order: cash counter, HideHud, ShowChecklistEndStatus, then UpdateChecklistStatus, which
 * ticks or crosses each checklist item and adds cart prices to the total payment. The stages are
 * linked by method names passed as strings, so renaming those methods breaks the chain. Pause
 * state is GameManager.instance.isGamePaused, which OnPauseButtonClicked flips, and several
 * callbacks depend on its current value.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopGameplay : MonoBehaviour {

	/// <summary>
	/// Every element needs an Animator component: pausing sets each one's speed to 0 and resuming
	/// sets it back to 1.
	/// </summary>
	public GameObject[] animators;
	public GameObject hudCanvas;
	public GameObject checklistCanvas;
	public GameObject checklistMenu;
	public GameObject cartPopup;
	public GameObject cartFullPopup;
	public GameObject cartItem;
	public GameObject cashCounter;

	public Button pauseButton;
	public Button skipButton;

	public ProgressBarManager progressBar;

	/// <summary>
	/// Set once the checklist has first finished sliding in; HideChecklist does nothing until then.
	/// </summary>
	private bool isChecklistShown;
	/// <summary>
	/// Set as soon as the slide-out starts, so the slide-out's OnChecklistActionComplete takes the
	/// HUD branch.
	/// </summary>
	private bool isChecklistHidden;

	/// <summary>
	/// Screen positions that the checklist board moves between; only their y is used as a tween
	/// target.
	/// </summary>
	private RectTransform checklistCanvasInPointRect;
	private RectTransform checklistCanvasOutPointRect;

	private GameObject checklistCanvasBackground;
	private GameObject hudCanvasBackground;
	private GameObject cartObject;

	/// <summary>
	/// Five BaseItem copies picked at start; item i maps to slot Item(i+1) on both the board and
	/// the HUD.
	/// </summary>
	private ArrayList checklistItems;
	/// <summary>
	/// BaseItem copies placed in the cart, at most six, matched everywhere by imageName.
	/// </summary>
	private ArrayList cartAddedItems;

	/// <summary>
	/// Pool of unused cart sprite names. A name leaves the pool when its sprite is created and
	/// returns when the sprite is removed, so sprites in the cart never share a name.
	/// </summary>
	private ArrayList cartObjectNames;


	void Start () {
		

		//Log analytic event for screenview.
		UniversalAnalytics.LogScreenView("Shop Gameplay");

		//Hide Banner Ad
		AdsManager.HideBannerAd();

		// OnPauseButtonClicked flips this flag, and the first checklist callback needs it false so
		// that it pauses the game.
		GameManager.instance.isGamePaused = false;

		// UpdateChecklistStatus adds cart prices onto this value, so it must start at zero each
		// round.
		GameManager.instance.totalPayment = 0;

		isChecklistShown = false;
		isChecklistHidden = false;

		// A path starting with "/" is searched from the scene root, so these lookups need this
		// object at the top level with children under exactly these names.
		checklistCanvasInPointRect = GameObject.Find ("/" + gameObject.name + "/" + checklistCanvas.name + "/MoveInPoint").GetComponent<RectTransform>();
		checklistCanvasOutPointRect = GameObject.Find ("/" + gameObject.name + "/" + checklistCanvas.name + "/MoveOutPoint").GetComponent<RectTransform>();

		checklistCanvasBackground = GameObject.Find("/" + gameObject.name + "/" + checklistCanvas.name + "/Background");
		hudCanvasBackground = GameObject.Find ("/" + gameObject.name + "/" + hudCanvas.name + "/Background");
		cartObject = GameObject.Find ("/" + gameObject.name + "/Characters/Mom/Cart");

		checklistItems = new ArrayList();
		cartAddedItems = new ArrayList();

		cartObjectNames = new ArrayList();
		cartObjectNames.Add ("CartItem0");
		cartObjectNames.Add ("CartItem1");
		cartObjectNames.Add ("CartItem2");
		cartObjectNames.Add ("CartItem3");
		cartObjectNames.Add ("CartItem4");
		cartObjectNames.Add ("CartItem5");
		// SetContents then waits one more second before GenerateChecklist, so the checklist
		// appears about 1.1 seconds after Start.
		Invoke("SetContents", 0.1f);
	}

	void Update () {


		// This block runs on every frame while progress has ended and the game is unpaused;
		// HideHud sets the pause flag after the cash counter tween, which stops it.
		if(progressBar.ProgressEnded && !GameManager.instance.isGamePaused)
		{
			pauseButton.interactable = false;
			checklistMenu.SetActive (true);
			ShowCashCounter ();
		}
	}

	/// <summary>
	/// Restores the banner that Start hid.
	/// </summary>
	void OnDestroy()
	{
		//Show Banner Ad
		AdsManager.ShowBannerAd();
	}

	void SetContents()
	{
		//Start Cart.
		SoundManager.instance.PlayCartLoop(true);
		// An iTween tween acts as a one-second timer that calls GenerateChecklist by name on this
		// object.
		CallMethodWithDelay(1.0f, gameObject, "GenerateChecklist");

	}

	public void GenerateChecklist()
	{
		// Images are filled before the board slides in, so the board arrives already showing its
		// five items.
		SetRandomChecklistData ();

		Hashtable hashtable1 = new Hashtable();
		hashtable1.Add("y", checklistCanvasInPointRect.position.y);
		hashtable1.Add("time", 1.0f);
		hashtable1.Add("easetype", iTween.EaseType.easeInOutQuint);
		hashtable1.Add("oncompletetarget", gameObject);
		// The same callback handles both this slide-in and the later slide-out; isChecklistHidden
		// tells the two apart.
		hashtable1.Add("oncomplete", "OnChecklistActionComplete");

		iTween.MoveTo(checklistCanvasBackground, hashtable1);
	}

	private void SetRandomChecklistData()
	{
		ArrayList indexList = new ArrayList ();
		while(indexList.Count < 5)
		{
			// Range with ints excludes the upper bound, so this yields 0 to 7; the loop ends once
			// five distinct categories have been picked, leaving three of the eight out.
			int category = UnityEngine.Random.Range (0, 8);

			// Categories already chosen are skipped, so each checklist item comes from a different
			// list; the case order does not matter because each case records its own number.
			if (!indexList.Contains (category)) {

				switch (category) {
				case 0:
					indexList.Add (0);
					checklistItems.Add (GetRandomShelfItem (GameManager.instance.vegetablesDataList));
					GameManager.instance.LogDebug ("Include Vegitable");
					break;
				case 1:
					indexList.Add (1);
					checklistItems.Add (GetRandomShelfItem (GameManager.instance.fruitsDataList));
					GameManager.instance.LogDebug ("Include Fruit");
					break;
				case 2:
					indexList.Add (2);
					checklistItems.Add (GetRandomShelfItem (GameManager.instance.foodDataList));
					GameManager.instance.LogDebug ("Include Food");
					break;
				case 3:
					indexList.Add (3);
					checklistItems.Add (GetRandomShelfItem (GameManager.instance.clothingsDataList));
					GameManager.instance.LogDebug ("Include Clothing");
					break;
				case 4:
					indexList.Add (4);
					checklistItems.Add (GetRandomShelfItem (GameManager.instance.snacksDataList));
					GameManager.instance.LogDebug ("Include Snack");
					break;
				case 5:
					indexList.Add (5);
					checklistItems.Add (GetRandomShelfItem (GameManager.instance.toysDataList));
					GameManager.instance.LogDebug ("Include Toy");
					break;
					case 7:
					indexList.Add (7);
					checklistItems.Add (GetRandomShelfItem (GameManager.instance.sweetsDataList));
					GameManager.instance.LogDebug ("Include Sweet");
					break;
					case 6:
					indexList.Add (6);
					checklistItems.Add (GetRandomShelfItem (GameManager.instance.toiletriesDataList));
					GameManager.instance.LogDebug ("Include Toiletry");
					break;
				}
			}
		}

		// Set Checklist Items
		for (int i = 0; i < checklistItems.Count; i++) {
			// Both the board and the HUD show the same five images, in pick order.
			SetChecklistBoardItemImage (i, (checklistItems [i] as BaseItem).getInGameCartImagePath());
			SetChecklistHudItemImage (i, (checklistItems [i] as BaseItem).getInGameCartImagePath());
		}
	}


	public BaseItem GetRandomShelfItem(ArrayList list)
	{
		// Range excludes list.Count, so any entry can be picked; the list must not be empty.
		BaseItem shelfItem = list [UnityEngine.Random.Range (0, list.Count)] as BaseItem;

		// A new BaseItem is built from the entry's fields, so setting cartItemName on the result
		// leaves the shared GameManager list unchanged.
		return new BaseItem (shelfItem.id, 
			                         shelfItem.name,
									 shelfItem.imageName,
			                         shelfItem.isLocked,
			                         shelfItem.price,
									 shelfItem.cartItemName
		                             );
	}

	public void SetChecklistBoardItemImage(int itemIndex, string resourcePath)
	{
		GameManager.instance.LogDebug("/" + gameObject.name + "/" + checklistCanvas.name + "/Background/ChecklistBoard/Item" + (itemIndex + 1)  + "/Image");
		GameManager.instance.LogDebug(resourcePath);
		// itemIndex is zero-based while slot names start at Item1, so index 0 targets Item1/Image.
		Image targetImage = GameObject.Find("/" + gameObject.name + "/" + checklistCanvas.name + "/Background/ChecklistBoard/Item" + (itemIndex + 1)  + "/Image").GetComponent<Image>();
		Sprite sprite = Resources.Load<Sprite>(resourcePath);
		targetImage .sprite = sprite;
		// Resizes the Image to the sprite's own pixel size.
		targetImage.SetNativeSize();
	}

	public void SetChecklistHudItemImage(int itemIndex, string resourcePath)
	{
		GameManager.instance.LogDebug("/" + gameObject.name + "/" + hudCanvas.name + "/Background/ItemsStatusHud/Item" + (itemIndex + 1)  + "/Image");
		GameManager.instance.LogDebug(resourcePath);
		Image targetImage = GameObject.Find("/" + gameObject.name + "/" + hudCanvas.name + "/Background/ItemsStatusHud/Item" + (itemIndex + 1)  + "/Image").GetComponent<Image>();
		Sprite sprite = Resources.Load<Sprite>(resourcePath);
		targetImage .sprite = sprite;
		targetImage.SetNativeSize();
	}

	/// <summary>
	/// check list box callback when in and out action complete
	/// </summary>
	public void OnChecklistActionComplete()
	{
		// Flips pause. After the slide-in, isGamePaused is still false from Start, so the game
		// pauses while the list is read; after the slide-out, the flag is true, so the game
		// resumes.
		OnPauseButtonClicked ();

		// Snapping to the in point leaves the board fully shown after the slide-in; in the hidden
		// case the next branch moves it to the out point.
		checklistCanvasBackground.GetComponent<RectTransform> ().position = checklistCanvasInPointRect.position;

		isChecklistShown = true;

		if (isChecklistHidden) 
		{
			GameManager.instance.LogDebug ("Activate Hud");
			ShowHud ();
			//Reset check list position
			checklistCanvasBackground.GetComponent<RectTransform> ().position = checklistCanvasOutPointRect.position;
			// AddItemToCart ignores taps until this is set.
			progressBar.EnableProgress = true;
		}
	}

	public void HideChecklist()
	{ 
		// Ignoring calls before the slide-in finishes keeps the callback's pause toggles in pairs:
		// one pause, then one resume.
		if (!isChecklistShown) {
			return;
		}

		// Once the round has ended, the board is left for the end-of-round sequence.
		if (progressBar.ProgressEnded) {
			return;
		}

		Hashtable hashtable = new Hashtable();
		hashtable.Add("y", checklistCanvasOutPointRect.position.y);
		hashtable.Add("time", 0.5f);
		hashtable.Add("easetype", iTween.EaseType.easeInOutQuint);
		hashtable.Add("oncompletetarget", gameObject);
		hashtable.Add("oncomplete", "OnChecklistActionComplete");

		iTween.MoveTo(checklistCanvasBackground, hashtable);

		// Set right after the tween starts and before its callback runs, so the callback takes the
		// HUD branch.
		isChecklistHidden = true;
	}

	public void ShowHud()
	{
		Hashtable hashtable = new Hashtable();
		// The HUD slides to the checklist's in-point height.
		hashtable.Add("y", checklistCanvasInPointRect.position.y);
		hashtable.Add("time", 1.0f);
		hashtable.Add("easetype", iTween.EaseType.easeInOutQuint);

		iTween.MoveTo(hudCanvasBackground, hashtable);
	}

	public void HideHud()
	{
		//Stop Cart Sound.
		SoundManager.instance.PlayCartLoop(false);

		//Stop running actions.
		ActionManager.StopAllInScene (gameObject);

		// Pause is set directly rather than flipped; this also stops the end-of-round block in
		// Update.
		GameManager.instance.isGamePaused = true;
		PauseAllAnimators ();

		Hashtable hashtable = new Hashtable();
		hashtable.Add("y", checklistCanvasOutPointRect.position.y);
		hashtable.Add("time", 0.5f);
		hashtable.Add("easetype", iTween.EaseType.easeInOutQuint);
		hashtable.Add("oncompletetarget", gameObject);
		hashtable.Add("oncomplete", "ShowChecklistEndStatus");

		iTween.MoveTo(hudCanvasBackground, hashtable);
	}

	public void ShowChecklistEndStatus()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("y", checklistCanvasInPointRect.position.y);
		hashtable.Add("time", 1.0f);
		hashtable.Add("easetype", iTween.EaseType.easeInOutQuint);
		hashtable.Add("oncompletetarget", gameObject);
		// UpdateChecklistStatus marks the results only once the board is back in place.
		hashtable.Add("oncomplete", "UpdateChecklistStatus");


		iTween.MoveTo(checklistCanvasBackground, hashtable);
	}

	public void OnPauseButtonClicked()
	{
		GameManager.instance.LogDebug ("Pause Clicked");

		// Each call flips the state and moves the animators, progress bar, scene actions and cart
		// sound together, so callers must keep calls in pairs.
		if (GameManager.instance.isGamePaused) {
			GameManager.instance.isGamePaused = false;
			ResumeAllAnimators ();
			progressBar.ResumeProgress ();
			ActionManager.ResumeAllInScene (gameObject);
			SoundManager.instance.PlayCartLoop (true);

		} else {
			GameManager.instance.isGamePaused = true;
			PauseAllAnimators ();
			progressBar.PauseProgress ();
			ActionManager.PauseAllInScene (gameObject);
			SoundManager.instance.PlayCartLoop (false);
		}
	}

	public void OnCartClicked()
	{
		GameManager.instance.LogDebug ("Cart Clicked");


		RectTransform rectTransform = cartPopup.GetComponent<RectTransform> ();

		//Only popup if scale is 0
		if (rectTransform.localScale.x == 0) {

			//Update Image
			for (int i = 0; i < 6; i++) 
			{
				// Slots are named Item1 to Item6, matching the six-item cart limit.
				GameObject cartPopupItemObject = GameObject.Find ("/" + gameObject.name + "/" + hudCanvas.name + "/" + hudCanvasBackground.name + "/CartItemsPopup/Item" + (i + 1) );

				// Slot i shows the i-th cart item in order of adding; slots past the cart's count
				// are shrunk to zero and lose their listeners.
				if (cartAddedItems.Count > i) {

					BaseItem cartItemObject = cartAddedItems[i] as BaseItem;

					Image image = cartPopupItemObject.GetComponent<Image> ();
					image.sprite = Resources.Load<Sprite>(cartItemObject.getInGameCartImagePath());
					image.SetNativeSize ();


					cartPopupItemObject.GetComponent<RectTransform> ().localScale = Vector3.one;

					//Add event for cart popup item
					cartPopupItemObject.GetComponent<Button>().onClick.RemoveAllListeners();
					// Listeners are cleared first so repeated openings don't stack handlers. The
					// lambda captures this iteration's own locals, so each slot removes its own
					// item.
					cartPopupItemObject.GetComponent<Button>().onClick.AddListener (delegate { RemoveItemFromCart(cartItemObject, cartPopupItemObject.GetComponent<RectTransform>()); });

				} 
				else 
				{
					//Hide popup item
					cartPopupItemObject.GetComponent<RectTransform> ().localScale = Vector3.zero;
					cartPopupItemObject.GetComponent<Button>().onClick.RemoveAllListeners();
				}
			}

			// pop up cart
			Hashtable hashtable1 = new Hashtable();
			hashtable1.Add("scale", new Vector3(1.0f, 1.0f, 1.0f));
			hashtable1.Add("time", 0.3f);
			hashtable1.Add("easetype", iTween.EaseType.easeInBounce);
			hashtable1.Add("oncompletetarget", gameObject);
			// Once fully open, DisablePauseButton pauses the game through the toggle and locks the
			// pause button until the popup closes.
			hashtable1.Add("oncomplete", "DisablePauseButton");

			iTween.ScaleTo (cartPopup, hashtable1);
		}
	}

	public void AddItemToCart(string resourcePath)
	{
		if (!progressBar.EnableProgress) {
			return;
		}

		SoundManager.instance.PlayRandomGiggleSound();

		// A full cart only shows the indication; the tapped item is not added.
		if (cartAddedItems.Count == 6) {
			ShowCartFullIndication ();
			return;
		}

		// resourcePath must have the Category/Name_N form that GetSelectedItemObject parses.
		BaseItem itemObject = GetSelectedItemObject (resourcePath);

		// A tapped item already in the cart, matched by imageName, is ignored after the giggle
		// plays.
		if (cartAddedItems.Count < 6 && IsItemNotAdded(itemObject))
		{
			//Create Sprite
			GameObject cartItemObject = Instantiate(cartItem);
			cartItemObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(itemObject.getInGameCartImagePath());

			// Range excludes its upper bound, so with six names in the pool Range(0, 5) picks an
			// index from 0 to 4. The name is removed from the pool so RemoveItemFromCart can later
			// find this sprite by it.
			cartItemObject.transform.name = cartObjectNames[UnityEngine.Random.Range(0, cartObjectNames.Count - 1)] as string;
			cartObjectNames.Remove (cartItemObject.transform.name);


			cartItemObject.transform.localScale = new Vector3(0.3f, 0.3f, 1.0f);
			cartItemObject.transform.parent = cartObject.transform;

			//Set Target Position
			Vector3 mouseWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// The sprite starts where the player tapped and drops into the cart from there.
			cartItemObject.transform.position = mouseWorldPosition;

			Hashtable hashtable1 = new Hashtable();
			// Range(45, 65) yields 45 to 64, so the target x lies between -0.45 and -0.64 and
			// items land at slightly different spots.
			hashtable1.Add("position", new Vector3((float)-(UnityEngine.Random.Range(45, 65)) / 100, -0.64f, 0.0f));
			hashtable1.Add("time", 0.8f);
			hashtable1.Add("easetype", iTween.EaseType.easeInBack);
			// The landing sound is called on SoundManager's own object, not this one.
			hashtable1.Add("oncompletetarget", SoundManager.instance.gameObject);
			hashtable1.Add("oncomplete", "PlayItemToCartSound");

			iTween.MoveTo(cartItemObject, hashtable1);

			// The copy records its sprite's name, which later links cart data to the sprite for
			// removal.
			itemObject.cartItemName = cartItemObject.transform.name;
			cartAddedItems.Add (itemObject);

			UpdateHudStatus ();
		}
	}

	private bool IsItemNotAdded(BaseItem itemObject)
	{
		bool isNotAdded = true;

		foreach (BaseItem item in cartAddedItems) {

			// Items are equal when their imageName matches; an empty cart returns true.
			if (item.imageName == itemObject.imageName) {
				isNotAdded = false;
				Debug.Log (item.name);
				break;
			}
		}

		return isNotAdded;
	}

	public void RemoveItemFromCart(BaseItem cartItemObject, RectTransform cartPopupItemObject)
	{
		foreach (BaseItem item in cartAddedItems)
		{
			if (cartItemObject.imageName == item.imageName) 
			{
				// RemoveElementFromCartAddedlist replaces cartAddedItems with a new list instead
				// of editing the one being enumerated, so this loop does not hit a
				// modified-collection error; break ends it after the first match.
				RemoveElementFromCartAddedlist (cartItemObject);
				Debug.Log (cartItemObject.cartItemName);
				// GameObject.Find looks the sprite up by its pooled name, which is unique among
				// cart sprites.
				Destroy (GameObject.Find (cartItemObject.cartItemName));
				cartObjectNames.Add (cartItemObject.cartItemName);
				// Only this popup slot shrinks; the remaining slots are laid out again the next
				// time the popup opens.
				cartPopupItemObject.localScale = Vector3.zero;
				UpdateHudStatus ();
				break;
			}
		}
	}

	private void RemoveElementFromCartAddedlist(BaseItem baseObject)
	{
		// Every item sharing the imageName is dropped, not just the first.
		ArrayList oldArray = cartAddedItems;
		cartAddedItems = new ArrayList();

		foreach (BaseItem item in oldArray) 
		{
			if (baseObject.imageName != item.imageName) {
				cartAddedItems.Add (item);
			}
		}
	}

	private void ShowCashCounter()
	{
		if (cashCounter != null) {
			Hashtable hashtable1 = new Hashtable();
			// A five-second linear slide of the cash counter comes before HideHud; when
			// cashCounter is null, HideHud is not reached from here.
			hashtable1.Add("x", 0.5f);
			hashtable1.Add("time", 5f);
			hashtable1.Add("easetype", iTween.EaseType.linear);
			hashtable1.Add("oncompletetarget", gameObject);
			hashtable1.Add("oncomplete", "HideHud");
			iTween.MoveTo(cashCounter, hashtable1);
		}
	}

	private void ShowCartFullIndication()
	{
		if (cartFullPopup != null) {

			//pop up cart full indication
			Hashtable hashtable1 = new Hashtable();
			hashtable1.Add("scale", Vector3.one);
			hashtable1.Add("time", 0.5f);
			hashtable1.Add("oncompletetarget", gameObject);
			// The popup scales up over 0.5 seconds, then HideCartFullIndication snaps it straight
			// back to zero.
			hashtable1.Add("oncomplete", "HideCartFullIndication");

			iTween.ScaleTo (cartFullPopup, hashtable1);
		}
	}

	private void HideCartFullIndication()
	{
		if (cartFullPopup != null) {
			cartFullPopup.GetComponent<RectTransform> ().localScale = Vector3.zero;
		}
	}

	private BaseItem GetSelectedItemObject(string resourcePath)
	{
		// For "Fruit/Item_3", pathParts is ["Fruit", "Item_3"], nameParts[1] is "3", and the
		// 1-based 3 becomes index 2.
		string[] pathParts = resourcePath.Split ('/');

		string[] nameParts = pathParts [1].Split ('_');

		int index = int.Parse (nameParts [1]);
		index--;

		BaseItem returnItem = null;

		// An unknown category leaves returnItem null, so reading its fields below throws; a
		// non-numeric suffix makes int.Parse throw.
		switch (pathParts [0]) 
		{
		case "Fruit":
			returnItem = GameManager.instance.fruitsDataList [index] as BaseItem;
			break;
		case "Vegetable":
			returnItem = GameManager.instance.vegetablesDataList [index] as BaseItem;
			break;
		case "Clothing":
			returnItem = GameManager.instance.clothingsDataList [index] as BaseItem;
			break;
		case "Food":
			returnItem = GameManager.instance.foodDataList [index] as BaseItem;
			break;
		case "Snack":
			returnItem = GameManager.instance.snacksDataList [index] as BaseItem;
			break;
		case "Sweet":
			returnItem = GameManager.instance.sweetsDataList [index] as BaseItem;
			break;
		case "Toy":
			returnItem = GameManager.instance.toysDataList [index] as BaseItem;
			break;
		case "Toiletry":
			returnItem = GameManager.instance.toiletriesDataList [index] as BaseItem;
			break;
		}


		// Returns a copy, as GetRandomShelfItem does, so the cartItemName set later never lands on
		// the shared data entry.
		return new BaseItem (returnItem.id, 
			returnItem.name,
			returnItem.imageName,
			returnItem.isLocked,
			returnItem.price,
			returnItem.cartItemName
		);
	}

	public void OnCartCrossClicked()
	{
		GameManager.instance.LogDebug ("Cart Cross Clicked");

		//Play Sound
		SoundManager.instance.PlayButtonClickSound ();

		RectTransform rectTransform = cartPopup.GetComponent<RectTransform> ();

		//Only hide if scale is 1
		if (rectTransform.localScale.x == 1) {

			Hashtable hashtable1 = new Hashtable ();
			hashtable1.Add ("scale", new Vector3 (0.0f, 0.0f, 0.0f));
			hashtable1.Add ("time", 0.3f);
			hashtable1.Add ("easetype", iTween.EaseType.easeInBounce);
			hashtable1.Add ("oncompletetarget", gameObject);
			// Closing resumes the game through the toggle and unlocks the pause button.
			hashtable1.Add ("oncomplete", "EnablePauseButton");

			iTween.ScaleTo (cartPopup, hashtable1);
		}
	}

	private void UpdateChecklistStatus()
	{
		BaseItem checklistItem = null;
		for (int i = 0; i < checklistItems.Count; i++)
		{
			checklistItem = checklistItems [i] as BaseItem;

			RectTransform statusRect = null;
			// Each board slot has both a StatusTick and a StatusCross child; one of them is scaled
			// up per item.
			RectTransform imageRect = GameObject.Find ("/" + gameObject.name + "/" + checklistCanvas.name + "/Background/ChecklistBoard/Item" + (i + 1)  + "/Image").GetComponent<RectTransform>();

			if (!IsItemNotAdded (checklistItem)) 
			{
				statusRect = GameObject.Find ("/" + gameObject.name + "/" + checklistCanvas.name + "/Background/ChecklistBoard/Item" + (i + 1)  + "/StatusTick").GetComponent<RectTransform>();
			} 
			else 
			{
				statusRect = GameObject.Find ("/" + gameObject.name + "/" + checklistCanvas.name + "/Background/ChecklistBoard/Item" + (i + 1)  + "/StatusCross").GetComponent<RectTransform>();
			}
				
			Hashtable hashtable1 = new Hashtable();
			hashtable1.Add("scale", Vector3.one);
			// Duration grows with the index: item 1 takes 0.5 seconds, item 2 takes 1.5, and so
			// on, so the marks finish one after another.
			hashtable1.Add("time", i + 0.5f);
			iTween.ScaleTo (statusRect.gameObject, hashtable1);
		}


		//Update total prize
		foreach (BaseItem item in cartAddedItems) 
		{
			// Every cart item is charged, including ones not on the checklist.
			GameManager.instance.totalPayment += item.price;
		}
	}

	private void UpdateHudStatus()
	{
		bool isItemMissing = false;

		BaseItem checklistItem = null;

		for (int i = 0; i < checklistItems.Count; i++)
		{
			checklistItem = checklistItems [i] as BaseItem;

			// Marks grow for collected items and shrink for missing ones, so removals show on the
			// HUD too.
			RectTransform statusRect = GameObject.Find ("/" + gameObject.name + "/" + hudCanvas.name + "/Background/ItemsStatusHud/Item" + (i + 1)  + "/Status").GetComponent<RectTransform>();

			if (!IsItemNotAdded (checklistItem)) 
			{
				Hashtable hashtable1 = new Hashtable();
				hashtable1.Add("scale", Vector3.one);
				hashtable1.Add("time", 0.5f);

				iTween.ScaleTo (statusRect.gameObject, hashtable1);
			} 
			else 
			{
				Hashtable hashtable1 = new Hashtable();
				hashtable1.Add("scale", Vector3.zero);
				hashtable1.Add("time", 0.25f);
				iTween.ScaleTo (statusRect.gameObject, hashtable1);

				isItemMissing = true;
			}
		}

		// The skip button appears only when all checklist items are in the cart; this method never
		// hides it again.
		if (!isItemMissing) 
		{
			skipButton.gameObject.SetActive (true);
		}
	}

	public void DisablePauseButton()
	{
		// The popup opens from a running game, so this toggle pauses it.
		OnPauseButtonClicked ();
		pauseButton.interactable = false;
	}

	public void EnablePauseButton()
	{
		// Flips pause again, undoing the pause from DisablePauseButton.
		OnPauseButtonClicked ();
		pauseButton.interactable = true;
	}

	public void CallMethodWithDelay(float time, GameObject target, string methodName)
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("aplha", 1.0f);
		hashtable.Add("time", time);
		hashtable.Add("oncompletetarget", target);
		hashtable.Add("oncomplete", methodName);

		// The ScaleTo is used for its oncomplete callback, which calls methodName on target after
		// the given time.
		iTween.ScaleTo(target, hashtable);
	}

	public void OnRelayButtonClicked()
	{
		GameManager.instance.LogDebug ("Replay Clicked");

		//Play Sound
		SoundManager.instance.PlayButtonClickSound ();

		// Replacing the scene with SHOP starts a fresh round.
		NavigationManager.instance.ReplaceScene (GameScene.SHOP);
	}

	public void OnHomeButtonClicked()
	{
		GameManager.instance.LogDebug ("Home Clicked");

		//Play Sound
		SoundManager.instance.PlayButtonClickSound ();

		NavigationManager.instance.ReplaceScene (GameScene.MAINMENU);
	}

	public void OnPaymentButtonClicked()
	{
		GameManager.instance.LogDebug ("Home Clicked");

		//Play Sound
		SoundManager.instance.PlayButtonClickSound ();

		NavigationManager.instance.ReplaceScene (GameScene.CHECKOUT);
	}
		
		

	public void OnSkipButtonClicked()
	{
		GameManager.instance.LogDebug ("Home Clicked");

		//Play Sound
		SoundManager.instance.PlayButtonClickSound ();

		skipButton.gameObject.SetActive(false);
		// Update then starts the end-of-round sequence on the next unpaused frame.
		progressBar.ProgressEnded = true;
	}

	private void PauseAllAnimators()
	{
		foreach (GameObject item in animators) 
		{
			item.GetComponent<Animator> ().speed = 0;
		}
	}

	private void ResumeAllAnimators()
	{
		foreach (GameObject item in animators) 
		{
			item.GetComponent<Animator> ().speed = 1;
		}
	}
}
