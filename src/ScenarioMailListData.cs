/*
 * Character entry that, when decided, builds one mail entry per id in characterMailId, writes them
 * into the scenario list's last tab and switches to it. Input stays blocked until the switch
 * callback releases it, and BackAction is added to the back button.
 */
using System.Collections.Generic;
using Donuts;
using Donuts.Common;

public class ScenarioMailListData : BaseScenarioMailListData
{
	private long[] characterMailId;

	public ScenarioMailListData(long id, long[] characterMailId, ScenarioListManager listManager)
		: base(id, listManager)
	{
		this.characterMailId = characterMailId;
	}

	public override void OnDecide()
	{
		InputBlocker.Instance.Block();
		var queue = new TaskQueue();
		SingletonMonoBehaviour<Returner>.Instance.OnBackButtonTapped += BackAction;
		var parameters = new List<ScenarioListData>();
		foreach (var mailId in characterMailId)
		{
			var master = CharacterMailMaster.GetByPK(mailId);
			var dat = new EpisodeMailListData(master);
			parameters.Add(dat);
		}
		listManager.UpdateData(lastIndex, parameters);

		queue.Enqueue(() => listManager.Switch(lastIndex, InputBlocker.Instance.Release));

		queue.Start();
	}
}
