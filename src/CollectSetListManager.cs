/*
 * Handles the collection-set list. Picking up an entry shows its reward card art. Deciding an
 * entry opens either the opponent select scene or the item select scene for that set.
 */
using Donuts.Common;
using UnityEngine;
using UnityEngine.UI;

public class CollectSetListManager : ListManagerBase<CollectSetListData, CollectSetScrollList>
{
	[SerializeField]
	private RawImage setCardImage;

	[SerializeField]
	private Texture2D noSetCardImage;

	public override void OnDecide(CollectSetListData nodeData)
	{
		// 不明アイテムを選択した場合は、対戦相手選択シーンへ.
		if (nodeData.CollectionSetId == 0)
		{
			// Id 0 is the entry built from a null set; it leads to opponent selection with zero
			// and null parameters.
			var param = new UserBattleEnemySelectLoadParameter(0, null, 0);
			SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.UserBattleEnemySelect, param);
		}
		// アイテム選択時.
		else
		{
			var param = new UserBattleCollectItemLoadParameter(nodeData.CollectionSetId);
			SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.UserBattleCollectItemSelect, param);
		}
	}

	public override void OnPickup(CollectSetListData nodeData)
	{
		updateSetCardImage(nodeData);
	}

	private void updateSetCardImage(CollectSetListData nodeData)
	{
		// Sets never completed show the fixed placeholder; this also covers the null-set entry,
		// whose master is null.
		if (nodeData.CollectionSetCompCount == 0)
		{
			setCardImage.texture = noSetCardImage;
			return;
		}

		// The reward card id comes from the set master, which is present whenever the completion
		// count is not zero.
		string cardFile = CardMaster.GetCardFileName(nodeData.CollectionSetMaster.RewardCardId);

		SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(cardFile, tex =>
		{
			setCardImage.texture = tex;
		});
	}
}
