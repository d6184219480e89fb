/*
 * List row for an episode entry: ChangeData casts the item to BaseScenarioListData, marks the row
 * selectable and shows its number and title.
 */
using StringTable = Donuts.StringTable;
using UnityEngine;
using Donuts;

public class EpisodeNode : ListNodeBase<BaseScenarioListData, EpisodeListManager, EpisodeScrollList>
{
	[SerializeField]
	private UnityEngine.UI.Text number;

	[SerializeField]
	private UnityEngine.UI.Text title;

	public override void ChangeData(int dataId, IListData iData)
	{
		Data = (BaseScenarioListData)iData;
		IsSelectable = true;

		number.text = Data.Number;
		title.text = Data.Title;
	}
}
