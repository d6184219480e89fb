/*
 * Horizontal scroll list of card nodes that tracks the picked-up index and sizes its content to
 * fit all entries. OnPickupChanged records the pickup and has every node shift relative to it.
 * SetNewData rebinds nodes in place and blocks input until a frame later.
 */
using System.Linq;

/// <summary>
/// カード一覧のスクロールリスト
/// </summary>
public class CardScrollList : ScrollListBase<CardListData>
{
	/// <summary>
	/// ピックアップ中のインデックス.
	/// </summary>
	public int PickupId { get; private set; }

	private const float ViewMargin = 20f;

	protected override void setViewSize()
	{
		var viewSize = RectTrans.sizeDelta;
		// For example, NodeScale 200 and MaxData 10 give a width of 200 × 10 + 20 = 2020.
		viewSize.x = NodeScale * MaxData + ViewMargin;
		RectTrans.sizeDelta = viewSize;
	}

	/// <summary>
	/// 現在ピックアップしているノードから指定の数分スキップして移動する
	/// （マイナスの引数の場合は逆方向にスキップする）
	/// </summary>
	public void PickupAt(CardNode node, int pos)
	{
		// With zero or one entry there is nowhere to move to.
		if (listData.Count <= 1) return;

		var index = nodeInstances.IndexOf(node) + pos;
		// Adding Count before the modulo wraps negative positions; for example, node 0 with pos -1
		// among 5 nodes gives (-1 + 5) % 5 = 4.
		index += nodeInstances.Count;
		index %= nodeInstances.Count;
		nodeInstances[index].Pickup();
	}

	public void OnPickupChanged(int newId)
	{
		if (newId == -1)
		{
			// -1 means no entry is picked up, so the first node is picked up; on a CardNode, that
			// calls back here with its id.
			nodeInstances[0].Pickup();
		}
		else
		{
			PickupId = newId;

			nodeInstances.ForEach(n =>
			{
				var node = n as CardNode;
				node.Move();
			});
		}
	}

	public void SetNewData(System.Collections.Generic.List<CardListData> data)
	{
		InputBlocker.Instance.Block();

		this.SetParams(data, true);

		nodeInstances.ForEach(n =>
		{
			// Nodes whose index lies beyond the new data are hidden.
			if (n.DataId >= 0 && n.DataId < data.Count)
			{
				n.gameObject.SetActive(true);
				n.ChangeData(n.DataId, data [n.DataId]);
				(n as CardNode).BackDefaultPosition();
			}
			else
			{
				n.gameObject.SetActive(false);
			}
		});

		OnPickupChanged(data.FindIndex(d => d.IsPickuped));

		// Input stays blocked until this deferred callback runs.
		StartCoroutine(GameUtility.WaitFrame(() =>
		{
			InputBlocker.Instance.Release();
			checkScrollRect();
		}));
	}
}
