/*
 * Carries the time limit and the selectable live stage units into the PvP unit select scene.
 */
using Donuts;
using NetworkModel;

public class PvpUnitSelectLoadParameter : ISceneLoadParameter
{
	public PvpUnitSelectLoadParameter(long timeLimit, LiveStageUnit[] unitList)
	{
		TimeLimit = timeLimit;
		UnitList = unitList;
	}

	public long TimeLimit { get; private set; }

	public LiveStageUnit[] UnitList { get; private set; }
}
