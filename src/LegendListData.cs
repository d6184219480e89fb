using UnityEngine.UI;

/// <summary>
/// レジェンドリストデータ
/// </summary>
public class LegendListData : IListData
{
	#region constractor

	public LegendListData(NetworkModel.UserLegend data)
    {
		this.Data = data;
		// The first argument 3 is passed as given to the voice master lookup; the result may be
		// null, which LegendNode checks.
		this.VoiceMaster = VoiceDownloadMaster.GetByPK(3, data.legendId);
    }

	#endregion

	#region public members

	public bool IsSelected { get; set; }

	public bool IsPickuped { get; set; }

	public NetworkModel.UserLegend Data { get; private set; }

	public VoiceDownloadMaster VoiceMaster { get; private set; }

	public RawImage Icon { get; set; }

	#endregion
}
