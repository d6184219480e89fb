/*
 * Rarity rows with an experience coefficient and a short label derived from RarityId.
 */
using System.Linq;

/// <summary>
/// レアリティマスタ
/// </summary>
public class RarityMaster : MasterBase<RarityMaster>
{
	public int[] RaritySalePriceBase = {2000, 50, 100, 200, 400, 1000, 2000, 2000, 2000 };

	public const int PlatinumId = 7;

	public int RarityId { get; private set; }

	public string RarityName { get; private set; }

	public float ExpCoefficient { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	public static RarityMaster GetByPK(params long[] values)
	{
		return RarityMaster.Load().FirstOrDefault(d => d.RarityId == values[0]);
	}

	public string GetShortName()
	{
		string[] name_list = {"B", "BS", "S", "SS", "G", "GS", "P", "PS"};
		// Indexes eight labels with RarityId - 1, so RarityId 1 gives B and PlatinumId 7 gives P;
		// 0 or anything above 8 throws IndexOutOfRangeException.
		return name_list[this.RarityId-1];
	}

}
