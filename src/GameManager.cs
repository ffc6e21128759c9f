using UnityEngine;
using System.Collections;

/// <summary>
/// The game's state kept across scenes: pause, the round's payment and the shelves' item lists.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	public bool isGamePaused;
	public int totalPayment;

	public ArrayList vegetablesDataList;
	public ArrayList fruitsDataList;
	public ArrayList foodDataList;
	public ArrayList clothingsDataList;
	public ArrayList snacksDataList;
	public ArrayList toysDataList;
	public ArrayList sweetsDataList;
	public ArrayList toiletriesDataList;

	private int lastItemId;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);

		vegetablesDataList = CreateItemList ("Vegetable", "carrot", "tomato", "potato");
		fruitsDataList = CreateItemList ("Fruit", "apple", "banana", "grape");
		foodDataList = CreateItemList ("Food", "bread", "cheese", "rice");
		clothingsDataList = CreateItemList ("Clothing", "shirt", "sock", "hat");
		snacksDataList = CreateItemList ("Snack", "chips", "popcorn", "cracker");
		toysDataList = CreateItemList ("Toy", "ball", "teddy", "car");
		sweetsDataList = CreateItemList ("Sweet", "candy", "lollipop", "chocolate");
		toiletriesDataList = CreateItemList ("Toiletry", "soap", "shampoo", "toothpaste");
	}

	// Image names are "<Category>/<name>_<n>" with n the item's 1-based place in its list, the
	// shelf path that ShopGameplay maps back to the item.
	private ArrayList CreateItemList(string category, params string[] names)
	{
		ArrayList list = new ArrayList ();
		for (int i = 0; i < names.Length; i++) {
			lastItemId++;
			list.Add (new BaseItem (lastItemId, names [i], category + "/" + names [i] + "_" + (i + 1), false, lastItemId + 2, null));
		}
		return list;
	}

	public void LogDebug(string message)
	{
		Debug.Log (message);
	}
}
