/// <summary>
/// Wraps the potential scroll list: it redraws all nodes, clears IsCurrentType on every data
/// without redrawing, and finds the node for a card type.
/// </summary>
public class PotentialListManager : ListManagerBase<PotentialListData, PotentialScrollList>
{
	public void UpdateList()
	{
		this.scrollList.UpdateAllNode();
	}

	public void EnableAll()
	{
		foreach (var data in this.listDatas)
		{
			data.IsCurrentType = false;
		}
	}

	public PotentialNode GetNodeByTypeId(int cardTypeId)
	{
		return this.scrollList.GetNode(n => n.Data.CardTypeId == cardTypeId);
	}
}
