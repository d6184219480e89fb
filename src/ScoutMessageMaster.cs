/*
 * Message text rows attached to a scout through ScoutId.
 */
using System.Linq;

/// <summary>
/// 斥候メッセージマスタ
/// </summary>
public class ScoutMessageMaster : MasterBase<ScoutMessageMaster>
{

	public int ScoutMessageId { get; private set; }

	public int ScoutId { get; private set; }

	public string Message { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	public static ScoutMessageMaster GetByPK(params long[] values)
	{
		// Looks up by message id, not by scout id; returns null if the id is absent.
		return ScoutMessageMaster.Load().FirstOrDefault(d => d.ScoutMessageId == values[0]);
	}
}
