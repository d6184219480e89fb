/*
 * Shows one scout spot's names, progress and experience gauges, and three drop slots indexed Left,
 * Center and Right. Initialize stores the manager whose master data SetData reads. SetData resets
 * every slot and shows only the slots the response flags as obtained. UpdateSpotData then feeds
 * each check response to both gauges and keeps any new drop, and UpdateDropImage finds the slot
 * whose master entry matches that drop and puts the given texture there.
 */
using Donuts.Network;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スポットの状態を画面に表示するクラス
/// </summary>
public class ScoutSpotStatus : MonoBehaviour
{
	// コレクションアイテム画像があるマテリアルのIndex
	private const int CollectItemMaterialIndex = 1;

	// カード画像があるマテリアルのIndex
	private const int CardMaterialIndex = 1;

	// エリア名が書かれているテキスト
	[SerializeField]
	private Text areaName;

	// スポット名が書かれているテキスト
	[SerializeField]
	private Text spotName;

	// スポットのゲージ
	[SerializeField]
	private ProgressGauge progressGauge;

	// 経験値ゲージ
	[SerializeField]
	private ExpGauge expGauge;

	// ドロップ品画像
	[Header("ドロップ品の画像")]
	[SerializeField]
	private RawImage[] dropImage;

	// ドロップ品のフレーム
	[Header("ドロップ品のフレーム枠")]
	[SerializeField]
	private Image[] dropFrames;

	// ドロップ未取得の時のフレーム
	[SerializeField]
	private Sprite unGetDropFrameSprite;

	/// <summary>
	/// スカウトマネージャー
	/// </summary>
	private ScoutManager scoutManager;

	/// <summary>
	/// スカウトのマスターデータ
	/// </summary>
	private ScoutMaster scoutMaster;

	/// <summary>
	/// ドロップのマスターデータ
	/// </summary>
	private ScoutDropMaster dropMaster;

	/// <summary>
	/// コレクトアイテムを表示するのに必要なマテリアル
	/// </summary>
	private Texture collectItemMaterial;

	/// <summary>
	/// カードのマテリアル
	/// </summary>
	private Texture cardFaceMaterial;

	/// <summary>
	/// カードのドロップ情報
	/// </summary>
	public Drop DropItem { get; private set; }

	/// <summary>
	/// Drop品の場所位置
	/// </summary>
	public enum DropPosition
	{
		/// <summary>
		/// These values 0, 1 and 2 are cast to int and used directly as indexes into dropImage, so
		/// it needs at least three elements.
		/// </summary>
		Left,
		Center,
		Right
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	public void Initialize(ScoutManager manager)
	{
		scoutManager = manager;
	}

	/// <summary>
	/// 情報をセットする
	/// </summary>
	public void SetData(IResScout model)
	{
		// Every frame is reset to the not-obtained sprite, and nothing below changes frames again,
		// so a slot from a previous spot never keeps its old look.
		for (int i = 0; i < dropFrames.Length; i++)
		{
			dropFrames[i].sprite = unGetDropFrameSprite;
		}

		hideAllDropItemImage();

		scoutMaster = scoutManager.Master;
		progressGauge.InitGauge(model);
		expGauge.InitGauge();
		areaName.text = scoutMaster.AreaName;
		spotName.text = scoutMaster.ScoutName;
		dropMaster = scoutMaster.DropMaster;

		// 各取得した報酬アイテムをセットする
		int type;
		int itemId;
		// Each flag maps to a fixed slot: item 1 to Left, 2 to Center, 3 to Right. The image is
		// enabled before its texture arrives, because the load finishes later in a callback.
		if (model.GetItem1)
		{
			type = dropMaster.Drop_1Type;
			itemId = dropMaster.Drop_1Id;
			showDropItemImage((int)DropPosition.Left);
			initDropItemTexture(type, itemId, (int)DropPosition.Left);
		}

		if (model.GetItem2)
		{
			type = dropMaster.Drop_2Type;
			itemId = dropMaster.Drop_2Id;
			showDropItemImage((int)DropPosition.Center);
			initDropItemTexture(type, itemId, (int)DropPosition.Center);
		}

		if (model.GetItem3)
		{
			type = dropMaster.Drop_3Type;
			itemId = dropMaster.Drop_3Id;
			showDropItemImage((int)DropPosition.Right);
			initDropItemTexture(type, itemId, (int)DropPosition.Right);
		}
	}

	/// <summary>
	/// ドロップアイテムのテクスチャの初期化
	/// </summary>
	private void initDropItemTexture(int dropType, int dropId, int num)
	{
		// Only card and collection types get a texture. Any other type leaves the slot enabled
		// with whatever texture it already had.
		if (dropType == ItemType.CARD)
		{
			ResourceManager.Instance.LoadTexture(CardMaster.GetCardFaceFileName(dropId), (tex) =>
			{
				cardFaceMaterial = tex;
				dropImage[num].texture = cardFaceMaterial;
			});
		}
		else if (dropType == ItemType.COLLECTION)
		{
			// The ID is zero-padded to four digits, so ID 12 requests collect_0012.jpg.
			ResourceManager.Instance.LoadTexture("collect_" + dropId.ToString("D4") + ".jpg", (tex) =>
			{
				collectItemMaterial = tex;
				dropImage[num].texture = collectItemMaterial;
			});
		}
	}

	/// <summary>
	/// ドロップアイテムイメージを消す
	/// </summary>
	/// <param name="num"></param>
	private void hideDropItemImage(int num)
	{
		dropImage[num].enabled = false;
	}

	/// <summary>
	/// ドロップアイテムイメージの表示
	/// </summary>
	/// <param name="num"></param>
	private void showDropItemImage(int num)
	{
		dropImage[num].enabled = true;
	}

	/// <summary>
	/// ドロップアイテムのイメージを非表示
	/// </summary>
	private void hideAllDropItemImage()
	{
		foreach (RawImage image in dropImage)
		{
			image.enabled = false;
		}
	}

	/// <summary>
	/// ドロップアイテムのイメージを全て表示
	/// </summary>
	private void showAllDropItemImage()
	{
		foreach (RawImage image in dropImage)
		{
			image.enabled = true;
		}
	}

	/// <summary>
	/// データ更新
	/// </summary>
	public void UpdateSpotData(ResScoutCheck model)
	{
		// ゲージデータのセットを行う
		progressGauge.SetGaugeData(model);
		expGauge.SetGaugeData(model);
		// Gauges update on every check, but DropItem changes only when the response carries a
		// drop, so it may still hold an earlier one. A card drop also adds the response's user
		// card to the player.
		if (model.drop != null)
		{
			DropItem = model.drop;
			if (DropItem.dropType == ItemType.CARD)
			{
				Player.Instance.AddCards(new UserCard[] { model.userCard });
			}
		}
	}

	/// <summary>
	/// ドロップアイテムの画像更新
	/// </summary>
	/// <param name="texture"></param>
	public void UpdateDropImage(Texture texture)
	{
		// Stays -1 when the drop matches none of the three master entries, and then nothing is
		// shown. The checks are not exclusive: if two slots share an ID and type, the later one
		// wins, so Right beats Center and Center beats Left.
		int num = -1;
		// Reads DropItem and dropMaster, so SetData and an UpdateSpotData call that carried a drop
		// must both come first.
		if (DropItem.dropId == dropMaster.Drop_1Id && DropItem.dropType == dropMaster.Drop_1Type)
		{
			num = (int)DropPosition.Left;
		}

		if (DropItem.dropId == dropMaster.Drop_2Id && DropItem.dropType == dropMaster.Drop_2Type)
		{
			num = (int)DropPosition.Center;
		}

		if (DropItem.dropId == dropMaster.Drop_3Id && DropItem.dropType == dropMaster.Drop_3Type)
		{
			num = (int)DropPosition.Right;
		}

		if (num != -1)
		{
			switch (DropItem.dropType)
			{
				case ItemType.CARD:
					dropImage[num].texture = texture;
					break;
				case ItemType.COLLECTION:
					dropImage[num].texture = texture;
					break;
			}

			showDropItemImage(num);
		}
	}
}
