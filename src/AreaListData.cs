/*
 * Wraps one area's network data and its load parameters as list data, caching the area's first
 * scout for labels and background lookups.
 */
using Jigbox.UI;

public class AreaListData : IListData
{
    public AreaListData(ScoutLoadParameter loadParam, NetworkModel.Area areaData)
    {
        LoadParam = loadParam;
        Data = areaData;
        // Reads index 0 at construction, so an area with an empty scout list throws here.
        FirstScout = areaData.scoutList[0];
    }

    public bool IsSelected { get; set; }
    public bool IsPickuped { get; set; }

    public ScoutLoadParameter LoadParam { get; private set; }
    public NetworkModel.Area Data { get; private set; }
    public NetworkModel.Scout FirstScout { get; private set; }
}
