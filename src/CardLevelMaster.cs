/*
 * Card level rows keyed by both level and rarity, so one level can carry different experience
 * values for each rarity.
 */
using System.Linq;

/// <summary>
/// カードレベルマスタ
/// </summary>
public class CardLevelMaster : MasterBase<CardLevelMaster>
{

	public int Level { get; private set; }

	public int RarityId { get; private set; }

	public int NecessaryExp { get; private set; }

	public int AccumulateExp { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	/// <summary>
	/// Expects values as {level, rarityId}; the second value is read only when the level matches,
	/// and null comes back when no row matches both.
	/// </summary>
	public static CardLevelMaster GetByPK(params long[] values)
	{
		return CardLevelMaster.Load().FirstOrDefault(d => d.Level == values[0] && d.RarityId == values[1]);
	}
}
