/*
 * Character entry that, when decided, fills the scenario list's last tab with that character's
 * intimate events and switches to it. Input stays blocked until the switch finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Donuts;
using Donuts.Common;

public class ScenarioIntimateListData : BaseScenarioMailListData
{
	private long[] intimateEventId;
	private int listIndex;

	public ScenarioIntimateListData(long id, long[] intimateEventId, ScenarioListManager listManager, int listindex = 0)
		: base(id, listManager)
	{
		this.intimateEventId = intimateEventId;
        listIndex = listindex;
		secondPickUpId = 0;
	}

	public override void OnDecide()
	{
		InputBlocker.Instance.Block();
		var queue = new TaskQueue();
		SingletonMonoBehaviour<Returner>.Instance.OnBackButtonTapped += BackAction;
		var parameters = new List<ScenarioListData>();
		// Each event becomes an entry whose voice callback sets a scene back parameter holding
		// this entry's list index and the event's position in the id array.
		parameters.AddRange(intimateEventId.Select((eventId, indexer) =>
		{
			var intimateEventMaster = IntimateEventMaster.GetByPK(eventId);
			ScenarioListData dat = new EpisodeIntimateListData(intimateEventMaster);
			dat.VoiceCallBack += () =>
			{
				var parameter2 = new ScenarioRecollectionLoadParameter(ScenarioManager.Type.Intimate, listIndex, indexer);
				SingletonMonoBehaviour<SceneManager>.Instance.ChangeBackParameter(parameter2);
			};
			return dat;
		}).ToList());
		listManager.UpdateData(lastIndex, parameters);

		// The switch runs from the queue and releases input in its callback. It picks up
		// secondPickUpId, which the constructor sets to 0.
		queue.Enqueue(() => listManager.Switch(lastIndex, InputBlocker.Instance.Release, true, secondPickUpId));

		queue.Start();
	}
}
