/// <summary>
/// One item of the shop's shelves, as held in GameManager's lists.
/// </summary>
public class BaseItem {

	public int id;
	public string name;
	public string imageName;
	public bool isLocked;
	public int price;
	public string cartItemName;

	public BaseItem(int id, string name, string imageName, bool isLocked, int price, string cartItemName)
	{
		this.id = id;
		this.name = name;
		this.imageName = imageName;
		this.isLocked = isLocked;
		this.price = price;
		this.cartItemName = cartItemName;
	}

	/// <summary>
	/// Resources path of the item's picture in the cart, from its shelf image name.
	/// </summary>
	public string getInGameCartImagePath()
	{
		return "Cart/" + imageName;
	}
}
