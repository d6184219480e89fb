/// <summary>
/// 巡回シーンにロードするためのパラメーター.
/// </summary>
public class ScoutLoadParameter : ISceneLoadParameter
{
	public ScoutLoadParameter(long scoutId, long scoutKind, long eventId = 0, bool scenarioFlg = false)
	{
		this.ScoutId = scoutId;
		this.ScoutKind = scoutKind;
		this.EventId = eventId;
		this.ScenarioFlg = scenarioFlg;
	}

	/// <summary>
	/// Copies kind, event and scenario flag from the city; ScoutId keeps its default of 0 unless it
	/// is set later through its public setter.
	/// </summary>
	public ScoutLoadParameter(NetworkModel.City city)
	{
		this.ScoutKind = city.scoutKind;
		this.EventId = city.eventId;
		this.ScenarioFlg = city.scenarioFlg;
	}

	public long ScoutId { get; set; }

	public long ScoutKind { get; private set; }

	public long EventId { get; private set; }

	public bool ScenarioFlg { get; private set; }
}
