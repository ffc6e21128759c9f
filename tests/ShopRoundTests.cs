using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays shop rounds through the example's scene, then the rules the round rests on.
/// </summary>
public class ShopRoundTests {

	/// <summary>
	/// Strips only the "Cart/" prefix, so "Cart/Fruit/banana_2" becomes "Fruit/banana_2", the shelf
	/// path Drop takes; once a tick or cross shows, its + or - stays on the end.
	/// </summary>
	static string[] Listed() { return ShopScene.Checklist().Select(p => p.Substring("Cart/".Length)).ToArray(); }
	static float Y(string path) { return GameObject.Find(path).transform.position.y; }
	static float Scale(string path) { return GameObject.Find(path).transform.localScale.x; }
	/// <summary>
	/// Starts at 1 and falls by elapsed/30, since Build sets the bar's progressTime to 30; after
	/// one second it is about 0.967.
	/// </summary>
	static float Left() { return GameObject.Find("/Shop/HudCanvas/Background/ProgressBar").GetComponent<Image>().fillAmount; }

	/// <summary>
	/// Three seconds is 150 frames of 0.02 s, enough for the checklist to arrive; the 1.6 s after
	/// dismissing it lets the board move out.
	/// </summary>
	static void Play(int seed)
	{
		ShopScene.Open(seed);
		Frames.Run(3);
		ShopScene.Click("ChecklistBoard");
		Frames.Run(1.6f);
	}

	static int CartPrices()
	{
		GameManager game = GameManager.instance;
		IEnumerable<BaseItem> items = new[] { game.vegetablesDataList, game.fruitsDataList, game.foodDataList, game.clothingsDataList,
			game.snacksDataList, game.toysDataList, game.sweetsDataList, game.toiletriesDataList }.SelectMany(list => list.Cast<BaseItem>());
		// Each cart entry is matched on its ":Cart/<imageName>" suffix;
		// "CartItem0:Cart/Fruit/banana_2" finds banana, id 5, so price 7 (id plus 2). First throws
		// if no item matches.
		return ShopScene.Cart().Sum(sprite => items.First(item => sprite.EndsWith(":Cart/" + item.imageName)).price);
	}

	// Start a round
	[Fact]
	public void RoundStartSetsFiveCategoriesAndPausesToRead()
	{
		// Cleared so the later Contains sees only this round's sounds.
		AudioSource.played.Clear();
		ShopScene.Open(1);
		// One frame runs Start on the new shop's scripts, so these checks see the round as Start
		// left it.
		Frames.Step();
		Assert.Equal("Shop Gameplay", UniversalAnalytics.lastScreenView);
		Assert.False(AdsManager.isBannerShown);
		Assert.False(GameManager.instance.isGamePaused);
		Assert.Equal(0, GameManager.instance.totalPayment);

		Frames.Run(3);
		Assert.Contains("play Sounds/cart_loop", AudioSource.played);
		Assert.True(GameManager.instance.isGamePaused);
		string[] listed = Listed();
		// Five distinct prefixes among five entries means every checklist item comes from a
		// different category.
		Assert.Equal(5, listed.Select(path => path.Split('/')[0]).Distinct().Count());
		for (int i = 0; i < 5; i++) {
			Assert.Equal("Cart/" + listed[i], GameObject.Find("/Shop/HudCanvas/Background/ItemsStatusHud/Item" + (i + 1) + "/Image").GetComponent<Image>().sprite.name);
		}
		// The Background is built at y 10; y 0 means it reached MoveInPoint.
		Assert.Equal(0, Y("/Shop/ChecklistCanvas/Background"));
	}

	[Fact]
	public void EveryCategoryReachesTheChecklist()
	{
		HashSet<string> categories = new HashSet<string>();
		// InitState per seed makes each round repeatable; thirty seeds together must cover all
		// eight lists.
		for (int seed = 0; seed < 30; seed++) {
			ShopScene.Open(seed);
			Frames.Run(2.5f);
			categories.UnionWith(Listed().Select(path => path.Split('/')[0]));
		}
		Assert.Equal(8, categories.Count);
	}

	// Dismiss the checklist
	[Fact]
	public void DismissingTheChecklistResumesAndStartsTheTimer()
	{
		Play(2);
		Assert.False(GameManager.instance.isGamePaused);
		// 10 is MoveOutPoint's y.
		Assert.Equal(10, Y("/Shop/ChecklistCanvas/Background"));
		Assert.Equal(0, Y("/Shop/HudCanvas/Background"));
		Frames.Run(1);
		Assert.True(Left() < 1);
	}

	// Drop a shelf item on the cart
	[Fact]
	public void DroppedItemFliesIntoTheCartAndTicksTheHud()
	{
		Play(3);
		AudioSource.played.Clear();
		ShopScene.Drop(Listed()[0]);
		Assert.StartsWith("play Sounds/giggle_", AudioSource.played.Single());
		string sprite = ShopScene.Cart().Single();
		Assert.Matches("^CartItem[0-5]:Cart/" + Listed()[0] + "$", sprite);

		Frames.Run(1);
		Assert.Equal("play Sounds/item_to_cart", AudioSource.played.Last());
		Assert.Equal(-0.64f, GameObject.Find(sprite.Split(':')[0]).transform.position.y);
		Assert.Equal(1, Scale("/Shop/HudCanvas/Background/ItemsStatusHud/Item1/Status"));
		Assert.Equal(0, Scale("/Shop/HudCanvas/Background/ItemsStatusHud/Item2/Status"));
	}

	[Fact]
	public void CartTakesEachShelfItemOnceAndAtMostSix()
	{
		ShopScene.Open(4);
		Frames.Run(3);
		// A drop before the checklist is dismissed adds nothing.
		ShopScene.Drop("Fruit/x_1");
		Assert.Empty(ShopScene.Cart());

		ShopScene.Click("ChecklistBoard");
		Frames.Run(1.5f);
		// Only category and index count: "Vegetable/x_1" gives carrot, "Toiletry/x_3" toothpaste,
		// and the repeated carrot is not added again.
		ShopScene.Drop("Vegetable/x_1");
		ShopScene.Drop("Toiletry/x_3");
		ShopScene.Drop("Vegetable/x_1");
		Assert.Equal(new[] { "Cart/Vegetable/carrot_1", "Cart/Toiletry/toothpaste_3" }, ShopScene.Cart().Select(s => s.Split(':')[1]));

		// These five make seven distinct drops for six CartItem slots, so one is turned away and
		// the full popup shows, then shrinks back by 0.6 s.
		foreach (string path in new[] { "Fruit/x_1", "Fruit/x_2", "Food/x_1", "Food/x_2", "Toy/x_1" }) {
			ShopScene.Drop(path);
		}
		Assert.Equal(Enumerable.Range(0, 6).Select(i => "CartItem" + i), ShopScene.Cart().Select(s => s.Split(':')[0]).OrderBy(s => s));
		Frames.Run(0.2f);
		Assert.True(Scale("/Shop/HudCanvas/Background/CartFullPopup") > 0);
		Frames.Run(0.4f);
		Assert.Equal(0, Scale("/Shop/HudCanvas/Background/CartFullPopup"));
	}

	// Cart popup
	[Fact]
	public void CartPopupRemovesATappedItem()
	{
		Play(5);
		string[] listed = Listed();
		ShopScene.Drop(listed[0]);
		ShopScene.Drop(listed[1]);
		string removed = ShopScene.Cart()[0].Split(':')[0];
		Frames.Run(1);
		ShopScene.Click("Cart");
		Frames.Run(0.5f);
		Assert.True(GameManager.instance.isGamePaused);
		// False because Click skips buttons that are inactive or not interactable.
		Assert.False(ShopScene.Click("PauseButton"));

		// Only the popup's slots are Buttons named Item1 to Item6; the board and HUD items of the
		// same names are not.
		ShopScene.Click("Item1");
		Frames.Run(0.5f);
		Assert.EndsWith("Cart/" + listed[1], ShopScene.Cart().Single());
		Assert.Null(GameObject.Find(removed));
		Assert.Equal(0, Scale("/Shop/HudCanvas/Background/ItemsStatusHud/Item1/Status"));

		ShopScene.Click("CrossButton");
		Frames.Run(0.5f);
		Assert.False(GameManager.instance.isGamePaused);
		Assert.True(ShopScene.shop.pauseButton.interactable);

		ShopScene.Drop(listed[2]);
		ShopScene.Click("Cart");
		Frames.Run(0.5f);
		ShopScene.Click("Item2");
		Assert.EndsWith("Cart/" + listed[1], ShopScene.Cart().Single());
	}

	// Pause and resume
	[Fact]
	public void PauseStopsAndResumesTheRound()
	{
		Play(6);
		ShopScene.Drop(Listed()[0]);
		Frames.Run(0.2f);
		Transform sprite = GameObject.Find(ShopScene.Cart()[0].Split(':')[0]).transform;
		Animator mom = GameObject.Find("/Shop/Characters/Mom").GetComponent<Animator>();
		ShopScene.Click("PauseButton");
		// Read at the moment of pausing; a second of frames must leave both unchanged.
		float left = Left(), y = sprite.position.y;
		Frames.Run(1);
		Assert.Equal(0, mom.speed);
		Assert.Equal(left, Left());
		Assert.Equal(y, sprite.position.y);
		Assert.Equal("stop Sounds/cart_loop", AudioSource.played.Last());

		ShopScene.Click("PauseButton");
		Frames.Run(1);
		Assert.Equal(1, mom.speed);
		Assert.True(Left() < left);
		Assert.Equal(-0.64f, sprite.position.y);
	}

	// End of the round
	[Fact]
	public void TimerEndsTheRoundWithTicksCrossesAndPayment()
	{
		Play(7);
		string[] listed = Listed();
		ShopScene.Drop(listed[0]);
		ShopScene.Drop(listed[1]);
		string[] other = listed[2].Split('_');
		// Same category, index moved within 1 to 3 ("Food/bread_1" becomes "Food/bread_2"), so an
		// item that is not on the checklist.
		ShopScene.Drop(other[0] + "_" + (int.Parse(other[1]) % 3 + 1));
		Frames.Run(30);
		Assert.False(ShopScene.shop.pauseButton.interactable);
		Assert.True(ShopScene.shop.checklistMenu.activeSelf);

		Frames.Run(11);
		Assert.True(GameManager.instance.isGamePaused);
		Assert.Equal(10, Y("/Shop/HudCanvas/Background"));
		Assert.Equal(0, Y("/Shop/ChecklistCanvas/Background"));
		// Ticks for the two listed items dropped, crosses for the three listed items not dropped;
		// the off-list item adds no mark.
		Assert.Equal(new[] { "+", "+", "-", "-", "-" }, ShopScene.Checklist().Select(item => item.Substring(item.Length - 1)));
		Assert.Equal(CartPrices(), GameManager.instance.totalPayment);
		Assert.True(GameManager.instance.totalPayment > 0);
	}

	// Skip
	[Fact]
	public void SkipShowsOnceAllListedAreInAndEndsTheRound()
	{
		Play(8);
		string[] listed = Listed();
		for (int i = 0; i < 4; i++) {
			ShopScene.Drop(listed[i]);
		}
		// Skip stays hidden until all five listed items are in the cart.
		Assert.False(ShopScene.Click("SkipButton"));
		ShopScene.Drop(listed[4]);
		Assert.True(ShopScene.Click("SkipButton"));
		Assert.False(ShopScene.shop.skipButton.gameObject.activeSelf);

		Frames.Run(12);
		Assert.All(ShopScene.Checklist(), item => Assert.EndsWith("+", item));
		Assert.Equal(CartPrices(), GameManager.instance.totalPayment);
	}

	// Leave the round
	[Theory]
	[InlineData("ReplayButton", "SHOP")]
	[InlineData("HomeButton", "MAINMENU")]
	[InlineData("PaymentButton", "CHECKOUT")]
	public void ChecklistMenuLeavesTheRound(string button, string scene)
	{
		Play(9);
		// The menu buttons are inactive until the 30-second timer ends.
		Assert.False(ShopScene.Click(button));
		Frames.Run(31);
		Assert.True(ShopScene.Click(button));
		Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.True(AdsManager.isBannerShown);
		// shop is rebuilt only when sceneLoaded names SHOP; any other scene leaves it null.
		Assert.Equal(scene == "SHOP", ShopScene.shop != null);
		if (ShopScene.shop != null) {
			Frames.Run(3);
			Assert.True(GameManager.instance.isGamePaused);
			Assert.Equal(5, Listed().Length);
			Assert.False(AdsManager.isBannerShown);
		}
	}
}
