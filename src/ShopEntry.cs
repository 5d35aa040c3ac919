/// <summary>
/// Holds one shop listing: which item, how many, price and currency, a purchase precondition, and a
/// sold-out flag that starts false.
/// </summary>
public class ShopEntry {
	public int id;
	public int itemID;
	public int amount;
	public MoneyType moneyType;
	public int price;
	public bool isSoldOut;
	public IShopPrecondition precondition;

	public ShopEntry(int id, int itemID, int amount, MoneyType moneyType, int price, IShopPrecondition precondition) {
		this.id = id;
		this.itemID = itemID;
		this.amount = amount;
		this.moneyType = moneyType;
		this.price = price;
		this.precondition = precondition;

		this.isSoldOut = false;
	}
}
