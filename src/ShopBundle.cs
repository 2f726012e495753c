/// <summary>
/// Plain data for one shop bundle: display order, ID, and a title, description and price held as
/// strings.
/// </summary>
public class ShopBundle {

	public int Order;
	public int ID;
	public string Title;
	public string Description;
	public string Price;

	public ShopBundle () {}

	public ShopBundle(int order, int ID, string title, string description, string price){
		this.Order = order;
		this.ID = ID;
		this.Title = title;
		this.Description = description;
		this.Price = price;
	}
}
