/*
 * Without a load parameter, it asks the server for resource changes since the local revision. It
 * then deletes removed files on a background thread while downloading changed ones in order, and
 * records the new revision only at the end. With a parameter, it hands the work and callbacks to
 * the voice download master. A saved file count and revision let an interrupted download resume.
 */
using System.Collections;
using System.IO;
using System.Threading;
using Donuts.Network;
using Donuts.Common;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ダウンロードの状況を監視し、更新するクラス。
/// </summary>
public class DownloadManager : SubSceneBase
{
	/// <summary>
	/// ダウンロード進捗保存間隔のサイズ（20MB）
	/// </summary>
	const int ProgressSaveIntervalSize = 20 * 1024 * 1024;

	private enum SsSpriteIndex
	{
		Pos100 = 6,
		Pos010 = 5,
		Pos001 = 4,
	}
	[SerializeField]
	SsSprite percentAnime;
	
	/// <summary>
	/// ロード中のバーの黒い隠れ蓑
	/// </summary>
	[SerializeField]
	RawImage barCover;
	int nowProgress = -1;

	protected override bool isAnimationScene { get { return true; } }

	protected override Title title { get { return Title.None; } }
	protected override BgmID bgm { get { return BgmID.Title; } }
	protected override Background background { get { return Background.None; } }

	static System.Action finishAction;
	
	/// <summary>
	/// Count of modify list entries already handled, kept in SaveManager so a later run skips them;
	/// InterruptionDownloadRev tells which revision it belongs to.
	/// </summary>
	public int InterruptionDownloadProgress
	{
		get { return SaveManager.GetInt("downloadprogress", 0); }
		set { SaveManager.SetInt("downloadprogress", value); }
	}
	
	public int InterruptionDownloadRev
	{
		get { return SaveManager.GetInt("downloadrev", 0); }
		set { SaveManager.SetInt("downloadrev", value); }
	}

	private void Start()
	{
		startTask(() => {

			var param = SceneManager.Instance.LoadParameter as DownloadLoadParameter;
			if (null == param) {
				var dicParam = new StringParam<long>("userRev", ResourceManager.Instance.Revision);
				var request = ApiClient.Instance.MakeRequest<ResUpdateResource>
					(dicParam);
				request.OnSuccess += (ResUpdateResource res) => {
					StartCoroutine(downloadRevision(res));
				};
				StartCoroutine(request.Connect());
				updateProgress(0.0f);
			} else {
				param.Master.DownloadVoice(this, onFinish, updateProgress, null);
			}
		});
	}

	private IEnumerator downloadRevision(ResUpdateResource res)
	{
		SleepTimeManager.Instance.NeverSleep();
		var basePath = ResourceManager.Instance.LocalFilePath;
		//削除
		var deleteThread = new Thread(() => {
			foreach (var l in res.deleteList) {
				var deletePath = basePath + l;
				if (!isInsideFolder(basePath, deletePath)) continue;
				File.Delete(deletePath);
			}
		});
		deleteThread.Start();

		// 中断データを確認
		if (InterruptionDownloadRev != (int)res.revision) {
			InterruptionDownloadProgress = 0;
			InterruptionDownloadRev = (int)res.revision;
		}
		
		// ダウンロード
		int i = 0;
		float progress = 0;
		var len = res.modifyList.Length;
		int progressSize = 0;
		foreach (var path in res.modifyList) {
			// Entries counted in an earlier run are skipped and only advance the bar; e.g. 30
			// saved of 120 shows 25% before any request.
			if (InterruptionDownloadProgress > i) {
				++i;
				progress = i / (float)len;
				updateProgress(Mathf.Min(progress, 0.99f));
				continue;
			}
			var tmp = path.Split('/');
			var name = tmp[tmp.Length - 1];
			var ext = Path.GetExtension(name);
			// Files with these extensions count as handled but are never fetched.
			if (ext == ".caf" || ext == ".ogg" || ext == ".ssax") {
				++i;
				continue;
			}
			var savePath = basePath + name;
			using (var www = ApiClient.Instance.CreateWWW(path)) {
				yield return www;
				// On error nothing is written; saving keeps the finished count so a retry resumes,
				// and the stored revision stays unchanged.
				if (!string.IsNullOrEmpty(www.error)) {
					// 失敗したファイルは保存せず、リビジョンも更新せずに中断する
					SaveManager.Save();
					SleepTimeManager.Instance.SystemSetting();
					InputBlocker.Instance.ForceRelease();
					SceneManager.Instance.Back();
					yield break;
				}
				progressSize += www.size;
				File.WriteAllBytes(savePath, www.bytes);
			}
			if (ext == ".zip") {
				ZipUtil.Unzip(savePath, ResourceManager.Instance.LocalFilePath);
				File.Delete(savePath);
			}
			++i;
			progress = i / (float)len;
			Debugger.Log((100.0f*progress).ToString("f") + "% " + name);
			// The bar stops at 99% until deletion finishes and the revision is stored.
			updateProgress(Mathf.Min(progress, 0.99f));
			InterruptionDownloadProgress = i;
			// The counter changes after every file, but SaveManager.Save runs only once more than
			// 20MB have arrived since the last save.
			if (progressSize > ProgressSaveIntervalSize) {
				SaveManager.Save();
				progressSize = 0;
			}
		}
		
		MasterConnector.ClearCache();
		MessageManager.Initialize();
		//削除終わるまで待機
		while (deleteThread.IsAlive) {
			yield return null;
		}
		updateProgress(1.0f);
		InterruptionDownloadProgress = 0;
		InterruptionDownloadRev = 0;
		ResourceManager.Instance.Revision = (int)res.revision;
		onFinish();
		SleepTimeManager.Instance.SystemSetting();

	}

	/// <summary>
	/// With root /data/res, /data/res/../x resolves to /data/x and is rejected; the added trailing
	/// separator also rejects /data/res2/a.
	/// </summary>
	private static bool isInsideFolder(string folder, string path)
	{
		var root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
		if (!root.EndsWith(Path.DirectorySeparatorChar.ToString())) root += Path.DirectorySeparatorChar;
		var full = Path.GetFullPath(path);
		return full.StartsWith(root, System.StringComparison.Ordinal);
	}

	private void onFinish()
	{
		System.GC.Collect();

		updateProgress(1.0f);
		InputBlocker.Instance.ForceRelease();
		SimplePopup.OkMessageWindow(MessageID.DownloadComplete, () => {
			//ダウンロード中にチュートリアルが終了していたら
			if (TutorialManager.Instance.JustFinished) {
				TutorialManager.Instance.OnEndTutorial();
			} else {
				SceneManager.Instance.Back();
			}
		});
	}

	private void updateProgress(float p)
	{
		barCover.transform.SetLocalScaleX(p);

		var num = (int)(p * 100);
		if (nowProgress == num) return;
		// Part 6 gets the ones digit, 5 the tens and 4 the hundreds; digit d uses column d%2 and
		// row d/2 of 26x18 cells, e.g. num 50 gives (2,2), (28,38), (2,2).
		for(int i = (int)SsSpriteIndex.Pos100; i >= (int)SsSpriteIndex.Pos001; --i) {
			var x = (num % 2) * 26;
			var y = (num %10 / 2) * 18;
			percentAnime.ChangePictArea(i, 2 + x, 2 + y, 26, 18);
			num /= 10;
		}
		nowProgress = num;

	}
}
