/*
 * Animation image rows for scouting, with a frame step, a minimum and maximum speed, and a midair
 * flag stored as an int.
 */
using System.Linq;

/// <summary>
/// スカウトアニメ画像マスタ
/// </summary>
public class ScoutAnimePictMaster : MasterBase<ScoutAnimePictMaster>
{

	public int Id { get; private set; }

	public string Name { get; private set; }

	public string ImageName { get; private set; }

	public int StepFrame { get; private set; }

	public float MinSpeed { get; private set; }

	public float MaxSpeed { get; private set; }

	public int IsInMidair { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	public static ScoutAnimePictMaster GetByPK(params long[] values)
	{
		// Finds by Id and returns null if no row has it.
		return ScoutAnimePictMaster.Load().FirstOrDefault(d => d.Id == values[0]);
	}
}
