/*
 * Scene load parameter holding a scout kind, a region (default -1) and a settable legend id.
 */
using NetworkModel;


public class MapLoadParameter : ISceneLoadParameter
{

	public MapLoadParameter(ScoutKind kind,int region = -1)
	{
		this.Kind = kind;
        this.Region = region;
	}

	


	public ScoutKind Kind { get; private set; }

    public int Region { get; set; }
    public int NewLegendId { get; set; }
}
