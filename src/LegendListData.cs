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
		// The voice master is looked up with the Legend kind; the result may be null, which
		// LegendNode checks.
		this.VoiceMaster = VoiceDownloadMaster.GetByPK((int)VoiceDownloadMaster.VoiceType.Legend, data.legendId);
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
