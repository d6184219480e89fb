/*
 * Fills a legend node from its list data: boss face icon, party name, level, wins, needed wins,
 * card type name and next reward. A voice icon is shown only when a voice master exists and is
 * downloaded. The voice icon's texture comes from the manager, which loads it before building the
 * list. The boss face loads asynchronously and is kept only if the node still shows the same data.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;

/// <summary>
/// レジェンドリストノード
/// </summary>
public class LegendNode : ListNodeBase<LegendListData, LegendListManager, LegendScrollList>
{
	#region プレハブから実体を設定するプロパティ
	[SerializeField]
	private RawImage icon;

	[SerializeField]
	private RawImage hasVoiceIcon;

	[SerializeField]
	private Text charaName;

	[SerializeField]
	private Text level;

	[SerializeField]
	private Text winCount;

	[SerializeField]
	private Text needWinCount;

	[SerializeField]
	private Text type;

	[SerializeField]
	private Text reward;
	#endregion

	#region ノード設定
    /// <summary>
    /// ノードを初期化する
    /// </summary>
    /// <param name="id">ノードのId</param>
    /// <param name="data">ノードが持つデータ</param>
    public override void ChangeData(int dataId, IListData iData)
    {
		this.Data = (LegendListData)iData;
		this.IsSelectable = true;

		// The null check comes first, so IsDownloaded is never called on a missing master.
		this.hasVoiceIcon.gameObject.SetActive(this.Data.VoiceMaster != null && this.Data.VoiceMaster.IsDownloaded());
		this.hasVoiceIcon.texture = this.listManager.VoiceTexture;
		// Gives the data a reference to the voice icon of the node that currently shows it.
		this.Data.Icon = this.hasVoiceIcon;

		var data = this.Data.Data;
		var iconPath = CardMaster.GetCardFaceFileName(data.BossMaster.BossId);
		var listData = this.Data;
		// The icon is applied only if the node still holds the same list data when loading ends.
		SingletonMonoBehaviour<ResourceManager>.Instance
			.LoadTexture(iconPath, tex => { if (ReferenceEquals(this.Data, listData)) this.icon.texture = tex; });
		this.charaName.text = data.BossPartyMaster.PartyName;
		this.level.text = data.level.ToString();
		this.winCount.text = data.win.ToString();
		this.needWinCount.text = data.needWins.ToString();
		this.type.text = CardTypeMaster.GetByPK(data.BossMaster.CardTypeId).TypeName;
		// A null reward shows as empty text.
		this.reward.text = data.nextReward ?? string.Empty;

        base.ChangeData(dataId, iData);
    }
	#endregion
}
