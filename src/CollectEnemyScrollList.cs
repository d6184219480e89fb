/*
 * Rebinds nodes to new opponent data and hides the nodes left unused.
 */
using System.Linq;

/// <summary>
/// コレクションバトルのコンボボックススクロールリスト.
/// </summary>
public class CollectEnemyScrollList : ScrollListBase<CollectEnemyListData>
{
	public void SetNewData(System.Collections.Generic.List<CollectEnemyListData> data)
	{
		this.SetParams(data, false);

		// Only the first node in nodeInstances that gets data is picked up; with empty data,
		// nothing is.
		bool pickup = true;
		nodeInstances.ForEach(n =>
		{
			if (n.DataId >= 0 && n.DataId < data.Count)
			{
				n.gameObject.SetActive(true);
				n.ChangeData(n.DataId, data [n.DataId]);
				if (pickup)
				{
					n.Pickup();
					pickup = false;
				}
			}
			else
			{
				n.gameObject.SetActive(false);
			}
		});
	}
}
