/*
 * Shows one present: the name and icon come from its reward type and id, the count is shown as "x"
 * followed by the number, and the message uses non-breaking spaces. Start marks the node
 * selectable and calls UpdateData. UpdateData shows the check image only while the data is
 * selected.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレゼント管理リスト用ノード
/// </summary>
public class PresentNode : ListNodeBase<PresentListData, PresentListManager, PresentScrollList>
{
	#region プレハブから実体を設定するプロパティ
	[SerializeField]
	private Text presentName;

	[SerializeField]
	private Text number;

	[SerializeField]
	private RawImage presentImage;

	[SerializeField]
	private Text info;

	[SerializeField]
	private RawImage checkImage;

	public CardMaster CardMaster { get; set; }

	public ItemMaster ItemMaster { get; set; }

	#endregion

	#region unityメソッド

	void Start()
	{
		this.IsSelectable = true;

		this.UpdateData();
	}
	#endregion

	#region その他メソッド

	/// <summary>
	/// ノードを初期化する
	/// </summary>
	/// <param name="id">ノードのId</param>
	/// <param name="data">ノードが持つデータ</param>
	public override void ChangeData(int dataId, IListData iData)
	{
		this.Data = (PresentListData)iData;

		// Returns the name text and delivers the icon through the callback.
		this.presentName.text = RewardTypeExtension.GetIconAndName(
			(RewardType)this.Data.PresentType,
			tex => this.presentImage.texture = tex,
			this.Data.PresentId);

		// For example, 5 is shown as "x5".
		this.number.text = "x" + this.Data.PresentNumer.ToString();
		this.info.text = this.Data.PresentInfo.ToNonBreakingSpace();

		base.ChangeData(dataId, iData);
	}

	public override void UpdateData()
	{
		base.UpdateData();

		// Guards the case where UpdateData runs before any data has been assigned.
		if (this.Data != null)
		{
			this.checkImage.enabled = this.Data.IsSelected;
		}
	}
	#endregion
}
