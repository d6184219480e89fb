/*
 * Builds the present list after the checkmark texture loads. A TaskQueue runs the texture load
 * first and then the list build. When the build completes, it calls the caller's callback and then
 * assigns the checkmark texture to every node.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレゼントボックスリストマネージャ
/// </summary>
public class PresentListManager : ListManagerBase<PresentListData, PresentScrollList>
{
	private Texture2D checkMark;

	/// <summary>
	/// プレゼントボックスリストを初期化表示する
	/// </summary>
	/// <param name="data">プレゼントの情報</param>
	/// <param name="callback">プレゼント受け取り実行後コールバック</param>
	public void MakeList(List<PresentListData> data, System.Action callback)
    {
        // Stored before the queue starts, because the queued build reads listDatas.
        this.listDatas = data;
		var taskQueue = new TaskQueue();

		taskQueue.EnqueueLoadTexture("checkmark.png", tex => this.checkMark = tex);

		taskQueue.Enqueue(() =>
		{
	        base.MakeList(
	            this.listDatas,
	            () =>
				{
					if (callback != null)
					{
						callback();
					}

					// Runs after the caller's callback and after the nodes exist, so every node
					// receives the texture.
					this.scrollList.SetCheckMarkTexture(this.checkMark);
				});
		});

		taskQueue.Start();
    }
}
