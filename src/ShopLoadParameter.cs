/// <summary>
/// Scene load parameter naming which shop tab opens first.
/// </summary>
public class ShopLoadParameter : ISceneLoadParameter
{
	public ShopLoadParameter(TabLocation tabLocation)
	{
		TabLocation = tabLocation;
	}
	public TabLocation TabLocation { get; private set; }
}
