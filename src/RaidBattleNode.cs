/*
 * One raid battle row. ChangeData fills the texts and the HP gauge, and shows either the time
 * limit or the win/lose icon, using the row data and the manager's sprites. The detail button
 * opens the raid detail sub-scene for the row's battle id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Donuts;
using Donuts.Common;

public class RaidBattleNode : ListNodeBase<RaidBattleListData, RaidBattleListManager, RaidBattleScrollList>
{
	// Node Image
	[SerializeField]
	protected RawImage cardImage;

	[SerializeField]
	protected Text bossName;
	[SerializeField]
	protected Text level;
	[SerializeField]
	protected Text startDate;
	[SerializeField]
	protected Text userName;
	[SerializeField]
	protected Text hp;
	[SerializeField]
	protected Image gauge;

	[SerializeField]
	protected Text limitTime;
	[SerializeField]
	protected Image resultImage;

	[SerializeField]
	protected CanvasButton detailButton;

	[SerializeField]
	protected List<Vector3> gaugePositionList;
	[SerializeField]
	protected List<Vector3> levelPositionList;

	private Transform gaugeTransform;
	private Transform levelTransform;

	void Start()
	{
		detailButton.SetType(CanvasButton.Type.Detail);
		detailButton.ButtonTapped += detailButtonCallback;
	}

	public override void ChangeData(int dataId, IListData iData)
	{
		Data = (RaidBattleListData)iData;

		// Captures the current data so that a texture arriving late is ignored if the row has been
		// reused for another item in the meantime.
		var data = Data;
		SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(CardMaster.GetCardFaceFileName(Data.BossLeaderId), 
			(Texture2D texture) => { if (ReferenceEquals(Data, data)) cardImage.texture = texture;	},
			1.0f);

		gauge.sprite = listManager.GaugeImage;
		// Fraction of HP remaining, so 250 of 1000 fills a quarter; a MaxHp of 0 gives a
		// non-finite value.
		gauge.fillAmount = (float)Data.Hp / (float)Data.MaxHp;

		bossName.text = Data.BossName;
		level.text = Data.Level.ToString();
		startDate.text = Data.StartDate;
		userName.text = Data.UserName;
		hp.text = Data.Hp.ToString();

		limitTime.text = Data.LimitTime;

		bool isBattle = (Data.BattleType == RaidBattleListData.Type.Battle);
		limitTime.gameObject.SetActive(isBattle);
		resultImage.gameObject.SetActive(!isBattle);

		// The icon is only visible on finished rows; any status other than Win, including None,
		// shows the lose icon.
		resultImage.sprite = (Data.ResultStatus == RaidBattleListData.Status.Win) ? listManager.WinImage : listManager.LoseImage;

		// The transforms are looked up once and then kept for later calls.
		gaugeTransform = gaugeTransform ?? gauge.transform;
		levelTransform = levelTransform ?? level.transform;
		// Both position lists are indexed by BattleType, so each needs entries for Battle (0) and
		// End (1).
		gaugeTransform.localPosition = gaugePositionList[(int)Data.BattleType];
		levelTransform.localPosition = levelPositionList[(int)Data.BattleType];

		base.ChangeData(dataId, iData);
	}

	private void detailButtonCallback()
	{
		var parameter = new RaidDetailLoadParameter(Data.RaidBattleId);
		SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.RaidDetail, parameter, false);
	}
}
