/*
 * Combo rows describing an effect with two parameters, a condition with two card counts, a kind
 * and a priority; lookup is by ComboId only.
 */
using System.Linq;

/// <summary>
/// コンボマスタ
/// </summary>
public class ComboMaster : MasterBase<ComboMaster>
{

	public int ComboId { get; private set; }

	public string ComboName { get; private set; }

	public string Description { get; private set; }

	public int Effect { get; private set; }

	public int EffectParam_1 { get; private set; }

	public int EffectParam_2 { get; private set; }

	public int Condition { get; private set; }

	public int CardNum_1 { get; private set; }

	public int CardNum_2 { get; private set; }

	public int Kind { get; private set; }

	public int Priority { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


  /// <summary>
  /// Reads only values[0]. Passing no values throws IndexOutOfRangeException, and an unknown id
  /// returns null.
  /// </summary>
  public static ComboMaster GetByPK(params long[] values)
  {
    return ComboMaster.Load().FirstOrDefault(d => d.ComboId == values[0]);
  }
}
