/*
 * Describes one downloadable voice pack by type and ID and handles it on the device. GetFileName
 * builds the pack's .acb name from AcbNameMaster; the local path and the existence check build on
 * that name. ShowConfirmPopup offers to delete an existing file or open the download sub-scene,
 * and DownloadVoice asks the API for a base path, then fetches the file in a coroutine and writes
 * it to the local path.
 */
#pragma warning restore 0108
using System;
using System.Collections;
using System.Linq;
using System.IO;
using UnityEngine;
using NetworkModel;
using Donuts;
using Donuts.Network;
using Donuts.Common;

// マスターデータ ボイスダウンロードマスターのデータ構造クラス
public class VoiceDownloadMaster : MasterBase<VoiceDownloadMaster> {
	//ダウンロード種類
	public int Type { get; private set; }
	//分類列のＩＤ
	public int Id { get; private set; }
	//Ｄｏｗｎｌｏａｄサイズ(B)
	public int Size { get; private set; }
	//ダウンロードする時間（Wi-Fi）
	public int MinutesWifi { get; private set; }
	//3Gからダウンロードする時間
	public int Minutes_3g { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static VoiceDownloadMaster GetByPK(params long[] values) {
		// Two-part key: values[0] is the Type and values[1] the Id, both required.
		return Load().FirstOrDefault(d => d.Type == values[0] && d.Id == values[1]);
	}

	/// <summary>
	/// Numbered from 1, so each member's value matches the stored Type number, for example Legend
	/// is 3.
	/// </summary>
	public enum VoiceType {
		Scout = 1,
		Memory,
		Legend,
		Mail,
		Intimate,
	}

	public string GetFileName() {
		// Type also serves as the AcbNameMaster key, which supplies the file label and the digit
		// count used for zero padding.
		AcbNameMaster acbNameMaster = AcbNameMaster.GetByPK(Type);
		// For scout voices the ID is a city, taken from the scout scenario whose EpisodeId is one
		// more than Id; for example Id 2 uses the scenario with EpisodeId 3. Every other type uses
		// Id directly.
		int id = (Type == (int)VoiceType.Scout) ?
				 ScoutScenarioMaster.Find(m => m.EpisodeId == Id + 1).CityId :
				 Id;
		// For example, label "voice", id 5 and Digit 3 give "D3" padding and the name
		// "voice_005.acb".
		return string.Format("{0}_{1}.acb", acbNameMaster.Label, id.ToString("D" + acbNameMaster.Digit));
	}

	public string GetLocalFileName() {
		// The file name is appended to LocalFilePath with no separator inserted.
		return ResourceManager.Instance.LocalFilePath + GetFileName();
	}

	public bool IsDownloaded() {
		// Downloaded means only that a file with the local name exists; its size is not compared
		// with Size.
		return File.Exists(GetLocalFileName());
	}

	public void ShowConfirmPopup(Action onChangeState) {
		// Both branches wire the No button to null, so declining closes the popup without further
		// action.
		if(IsDownloaded()) {
			BasePopUp<SimplePopup>.CreateInstance((popup) => {
				popup.AddTopInformation(MessageID.SCOUT_SELECT_AREA_02);
				popup.AddButton(CanvasButton.Type.Yes, () => {
					// onChangeState runs only after a delete; the download branch does not call
					// it.
					File.Delete(GetLocalFileName());
					onChangeState();
				}, CanvasButton.Type.No, null);
			});
		}
		else {
			BasePopUp<SimplePopup>.CreateInstance((popup) => {
				// Size, Minutes_3g and MinutesWifi are passed in that order as the message's
				// format arguments.
				string message = MessageManager.GetMessage(MessageID.SCOUT_SELECT_AREA_01, Size, Minutes_3g, MinutesWifi);
				popup.AddTopInformation(message);
				popup.AddButton(CanvasButton.Type.Yes, () => {
					// The row itself is handed to the download sub-scene through the transition
					// parameter.
					DownloadLoadParameter transitionParameter = new DownloadLoadParameter(this);
					SceneManager.Instance.LoadSubScene(SubScene.Download, transitionParameter);
				}, CanvasButton.Type.No, null);
			});
		}
	}

	public void DownloadVoice(MonoBehaviour target, Action onFinish, Action<float> onProgress = null, Action onError = null) {
		// With no handler given, a failure shows an OK window and then restarts the whole download
		// with the same callbacks, so retries repeat until it succeeds.
		if(onError == null) {
			onError = () => {
				SimplePopup.OkMessageWindow(MessageID.ConnectionFailed, () => {
					DownloadVoice(target, onFinish, onProgress, onError);
				});
			};
		}

		var request = ApiClient.Instance.MakeRequest<ResDownloadVoice>();
		// The file fetch starts only after the API returns the base path.
		request.OnSuccess += (res) => {
			target.StartCoroutine(downloadVoice(res.path, onFinish, onProgress, onError));
		};
		// DefaultError is unhooked so that a failed request runs only onError.
		request.OnError -= request.DefaultError;
		request.OnError += (_) => {
			onError();
		};
		// The request runs as a coroutine on target, so downloads stop if that MonoBehaviour's
		// coroutines stop.
		target.StartCoroutine(request.Connect());
	}

	IEnumerator downloadVoice(string path, Action onFinish, Action<float> onProgress, Action onError) {
		// The random value added as a query string gives each request a different URL.
		WWW www = ApiClient.Instance.CreateWWW(path + GetFileName() + "?" + UnityEngine.Random.value);
		// Progress is reported once per frame until the transfer finishes.
		while(!www.isDone) {
			if(onProgress != null) {
				onProgress(www.progress);
			}
			yield return 0;
		}
		// On error nothing is written and onFinish is not called.
		if(www.error != null) {
			onError();
			yield break;
		}
		// Any existing local file is overwritten before onFinish runs.
		File.WriteAllBytes(GetLocalFileName(), www.bytes);
		onFinish();
	}
}
