/// <summary>
/// Scene load parameter holding the shop item id for quantity selection.
/// </summary>
public class ShopSelectQuantityLoadParameter : ISceneLoadParameter
{
	public ShopSelectQuantityLoadParameter(long shopItemId)
	{
		ShopItemId = shopItemId;
	}
	public long ShopItemId {get; private set;}
}
