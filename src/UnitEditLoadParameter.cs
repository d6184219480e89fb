/*
 * Carries the unit to edit into the unit edit scene, which reads it in Start.
 */
using NetworkModel;

public class UnitEditLoadParameter : ISceneLoadParameter 
{
	public UnitEditLoadParameter(UserUnit unit)
	{
		Unit = unit;
	}

	public UserUnit Unit { get; private set; }
}
