namespace Donuts.Network
{
	/// <summary>
	/// MakeRequest&lt;T&gt; and the battle and PvP requests require their response type to derive
	/// from this.
	/// </summary>
	public abstract class BaseResponse
	{
	}
}
