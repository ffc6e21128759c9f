using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the shop scene: builds the objects the scene would hold, wires the
/// buttons as the inspector would, and hands the player's clicks and drops to the scripts.
/// </summary>
public static class ShopScene {

	public static ShopGameplay shop;
	private static List<Button> buttons = new List<Button>();

	/// <summary>
	/// Creates the managers on the first call, then loads the shop scene; a seed makes the round repeatable.
	/// </summary>
	public static void Open(int? seed)
	{
		if (seed.HasValue) {
			UnityEngine.Random.InitState(seed.Value);
		}
		if (GameManager.instance == null) {
			new GameObject("GameManager").AddComponent<GameManager>();
			new GameObject("SoundManager").AddComponent<SoundManager>();
			new GameObject("NavigationManager").AddComponent<NavigationManager>();
			SceneManager.sceneLoaded += (scene, mode) => shop = scene.name == GameScene.SHOP.ToString() ? Build() : null;
		}
		SceneManager.LoadScene(GameScene.SHOP.ToString());
	}

	private static ShopGameplay Build()
	{
		buttons.Clear();
		GameObject root = new GameObject("Shop");
		ShopGameplay gameplay = root.AddComponent<ShopGameplay>();

		gameplay.checklistCanvas = Add(root, "ChecklistCanvas");
		Add(gameplay.checklistCanvas, "MoveInPoint");
		Add(gameplay.checklistCanvas, "MoveOutPoint").transform.position = new Vector3(0, 10, 0);
		GameObject checklistBackground = Add(gameplay.checklistCanvas, "Background");
		checklistBackground.transform.position = new Vector3(0, 10, 0);
		GameObject board = AddButton(checklistBackground, "ChecklistBoard", gameplay.HideChecklist).gameObject;
		gameplay.checklistMenu = Add(gameplay.checklistCanvas, "ChecklistMenu");
		gameplay.checklistMenu.SetActive(false);
		AddButton(gameplay.checklistMenu, "ReplayButton", gameplay.OnRelayButtonClicked);
		AddButton(gameplay.checklistMenu, "HomeButton", gameplay.OnHomeButtonClicked);
		AddButton(gameplay.checklistMenu, "PaymentButton", gameplay.OnPaymentButtonClicked);

		gameplay.hudCanvas = Add(root, "HudCanvas");
		GameObject hudBackground = Add(gameplay.hudCanvas, "Background");
		hudBackground.transform.position = new Vector3(0, 10, 0);
		GameObject itemsStatusHud = Add(hudBackground, "ItemsStatusHud");
		for (int i = 1; i <= 5; i++) {
			GameObject boardItem = Add(board, "Item" + i);
			Add(boardItem, "Image").AddComponent<Image>();
			Add(boardItem, "StatusTick").transform.localScale = Vector3.zero;
			Add(boardItem, "StatusCross").transform.localScale = Vector3.zero;
			GameObject hudItem = Add(itemsStatusHud, "Item" + i);
			Add(hudItem, "Image").AddComponent<Image>();
			Add(hudItem, "Status").transform.localScale = Vector3.zero;
		}
		gameplay.cartPopup = Add(hudBackground, "CartItemsPopup");
		gameplay.cartPopup.transform.localScale = Vector3.zero;
		for (int i = 1; i <= 6; i++) {
			AddButton(gameplay.cartPopup, "Item" + i, null).gameObject.AddComponent<Image>();
		}
		AddButton(gameplay.cartPopup, "CrossButton", gameplay.OnCartCrossClicked);
		gameplay.pauseButton = AddButton(hudBackground, "PauseButton", gameplay.OnPauseButtonClicked);
		gameplay.skipButton = AddButton(hudBackground, "SkipButton", gameplay.OnSkipButtonClicked);
		gameplay.skipButton.gameObject.SetActive(false);
		GameObject progressBar = Add(hudBackground, "ProgressBar");
		progressBar.AddComponent<Image>();
		gameplay.progressBar = progressBar.AddComponent<ProgressBarManager>();
		gameplay.progressBar.progressTime = 30f;
		gameplay.cartFullPopup = Add(hudBackground, "CartFullPopup");
		gameplay.cartFullPopup.transform.localScale = Vector3.zero;
		gameplay.cashCounter = Add(hudBackground, "CashCounter");

		GameObject mom = Add(Add(root, "Characters"), "Mom");
		mom.AddComponent<Animator>();
		AddButton(mom, "Cart", gameplay.OnCartClicked);
		gameplay.animators = new GameObject[] { mom };
		gameplay.cartItem = Add(root, "CartItem");
		gameplay.cartItem.AddComponent<SpriteRenderer>();
		Add(root, "Main Camera").AddComponent<Camera>();
		return gameplay;
	}

	private static GameObject Add(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	private static Button AddButton(GameObject parent, string name, UnityAction onClick)
	{
		Button button = Add(parent, name).AddComponent<Button>();
		if (onClick != null) {
			button.onClick.AddListener(onClick);
		}
		buttons.Add(button);
		return button;
	}

	/// <summary>
	/// Clicks the button of that name, as Unity's event system would: only when it is active and interactable.
	/// </summary>
	public static bool Click(string name)
	{
		Button button = buttons.Find(b => b.name == name && b.gameObject.activeInHierarchy && b.interactable);
		button?.onClick.Invoke();
		return button != null;
	}

	/// <summary>
	/// A shelf item, by its resources path, released over the cart.
	/// </summary>
	public static void Drop(string resourcePath)
	{
		Input.mousePosition = new Vector3(2f, -0.5f, 0f);
		shop.AddItemToCart(resourcePath);
	}

	/// <summary>
	/// The checklist board's images, each with + for a tick and - for a cross once shown.
	/// </summary>
	public static string[] Checklist()
	{
		return Enumerable.Range(1, 5).Select(i => {
			string item = "/Shop/ChecklistCanvas/Background/ChecklistBoard/Item" + i;
			Sprite sprite = GameObject.Find(item + "/Image").GetComponent<Image>().sprite;
			return (sprite == null ? "-" : sprite.name)
				+ (GameObject.Find(item + "/StatusTick").transform.localScale.x > 0 ? "+" : "")
				+ (GameObject.Find(item + "/StatusCross").transform.localScale.x > 0 ? "-" : "");
		}).ToArray();
	}

	/// <summary>
	/// The sprites in the cart, as "name:image".
	/// </summary>
	public static string[] Cart()
	{
		return GameObject.Find("/Shop/Characters/Mom/Cart").GetComponentsInChildren<SpriteRenderer>().Select(r => r.name + ":" + r.sprite.name).ToArray();
	}

	/// <summary>
	/// One line of the round's state, read from the scene.
	/// </summary>
	public static string State()
	{
		string state = "payment=" + GameManager.instance.totalPayment + " banner=" + AdsManager.isBannerShown + " scene=" + SceneManager.GetActiveScene().name;
		if (shop == null) {
			return state;
		}
		return "checklist=[" + string.Join(" ", Checklist()) + "] cart=[" + string.Join(" ", Cart()) + "] paused=" + GameManager.instance.isGamePaused
			+ " left=" + GameObject.Find("/Shop/HudCanvas/Background/ProgressBar").GetComponent<Image>().fillAmount.ToString("0.00", CultureInfo.InvariantCulture)
			+ " skip=" + shop.skipButton.gameObject.activeSelf + " " + state;
	}
}
