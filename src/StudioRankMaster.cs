/*
 * Studio rank rows giving the experience needed for each rank and the card and dormitory card
 * limits at that rank.
 */
using System.Linq;

/// <summary>
/// スタジオランクマスタ
/// </summary>
public class StudioRankMaster : MasterBase<StudioRankMaster>
{

	public int StudioRank { get; private set; }

	public int NecessaryExp { get; private set; }

	public int AccumulateExp { get; private set; }

	public int MaxCardNum { get; private set; }

	public int MaxDormitoryCardNum { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	public static StudioRankMaster GetByPK(params long[] values)
	{
		// values[0] is the rank number itself; an unknown rank returns null.
		return StudioRankMaster.Load().FirstOrDefault(d => d.StudioRank == values[0]);
	}
}
