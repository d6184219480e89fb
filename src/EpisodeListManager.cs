/*
 * Drives the episode list shown after a scenario entry is chosen. Reload hides the scenario list
 * and shows this one. Picking an entry loads its screenshot on demand through a task queue and
 * shows it at native size, and deciding plays that entry's script. ClearCache unloads entry
 * textures and the resource caches.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Donuts;
using Donuts.Common;

public class EpisodeListManager : ListManagerBase<BaseScenarioListData, EpisodeScrollList>
{
	[SerializeField]
	private RawImage screenShot;

	[SerializeField]
	private ScenarioListManager scenarioListManager;

	public override void Reload(List<BaseScenarioListData> data, System.Action callback = null, bool animationFlg = true, int pickupId = 0)
	{
		scenarioListManager.gameObject.SetActive(false);
		gameObject.SetActive(true);
		base.Reload(data, callback, animationFlg, pickupId);
	}

	public override void OnPickup(BaseScenarioListData nodeData)
	{
		base.OnPickup(nodeData);

		TaskQueue queue = new TaskQueue();

		if (nodeData.ScreenShot == null)
		{
			nodeData.PreLoad(queue);
		}

		// Runs after any queued load, so a texture set by PreLoad is already there; if it is still
		// null, the previous image stays.
		queue.Enqueue(() =>
		{
			if (nodeData.ScreenShot != null)
			{
				screenShot.texture = nodeData.ScreenShot;
				screenShot.SetNativeSize();
			}
			queue.Next();
		});

		queue.Start();
	}

	public override void OnDecide(BaseScenarioListData nodeData)
	{
		base.OnDecide(nodeData);

		nodeData.OnDecide();
	}

	public void ClearCache()
	{
		if (listDatas == null) { return; }
		foreach (var listData in listDatas)
		{
			listData.UnLoad();
		}

		SingletonMonoBehaviour<ResourceManager>.Instance.ClearCache();
		Resources.UnloadUnusedAssets();
	}
}
