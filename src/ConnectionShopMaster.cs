/*
 * Shop entries that trade an item for a price, with an exchange count, a priority, and a start and
 * end time.
 */
using System.Linq;

/// <summary>
/// Connectionショップマスタ
/// </summary>
public class ConnectionShopMaster : MasterBase<ConnectionShopMaster>
{

	public int ConnectionShopId { get; private set; }

	public string ItemName { get; private set; }

	public string Description { get; private set; }

	public int Price { get; private set; }

	public int EffectType { get; private set; }

	public int ItemId { get; private set; }

	public int ExchangeNum { get; private set; }

	public int Priority { get; private set; }

	public int StartTime { get; private set; }

	public int EndTime { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	/// <summary>
	/// Matches on the id only and does not look at StartTime, EndTime or DeleteFlg; returns null
	/// when the id is absent.
	/// </summary>
	public static ConnectionShopMaster GetByPK(params long[] values)
	{
		return ConnectionShopMaster.Load().FirstOrDefault(d => d.ConnectionShopId == values[0]);
	}
}
