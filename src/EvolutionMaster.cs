/*
 * Evolution recipes in which a base card plus a material card yield an evolved card, keyed by
 * EvolutionId.
 */
using System.Linq;

/// <summary>
/// 進化マスタ
/// </summary>
public class EvolutionMaster : MasterBase<EvolutionMaster>
{

	public int EvolutionId { get; private set; }

	public int BaseCardId { get; private set; }

	public int MaterialCardId { get; private set; }

	public int EvolutionCardId { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }

	/// <summary>
	/// Finds by recipe id only; finding a recipe by base or material card needs a different query.
	/// </summary>
	public static EvolutionMaster GetByPK(params long[] values)
	{
		return EvolutionMaster.Load().FirstOrDefault(d => d.EvolutionId == values[0]);
	}
}
