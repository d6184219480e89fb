using System.Linq;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class CharacterVoiceMaster : MasterBase<CharacterVoiceMaster> {
	/// <summary>
	/// [PK] キャラクターボイスID
	/// </summary>
	public int CharacterVoiceId { get; private set; }
	/// <summary>
	/// キャラクターID
	/// </summary>
	public int CharacterId { get; private set; }
	/// <summary>
	/// ボイスタイプ
	/// </summary>
	public int Type { get; private set; }
	/// <summary>
	/// メッセージ
	/// </summary>
	public string Message { get; private set; }
	/// <summary>
	/// ファイル名
	/// </summary>
	public string FileName { get; private set; }
	/// <summary>
	/// 再生確率
	/// </summary>
	public int Rate { get; private set; }
	/// <summary>
	/// 削除フラグ
	/// </summary>
	public int DeleteFlg { get; private set; }
	/// <summary>
	/// PKによる取得
	/// </summary>
	public new static CharacterVoiceMaster GetByPK(params long[] values) {
		// Only the first key is read; calling with no keys throws.
		return Load().FirstOrDefault(d => d.CharacterVoiceId == values[0]);
	}

	public void PlayVoice(System.Action callback = null) {
		// Loads the cue from the general sheet by FileName before playback. The wrapper lets a
		// null callback be passed safely.
		SoundManager.Instance.PlayVoiceWithLoadCue(this.FileName, CueSheet.general, this.CharacterId, () => {
			if(callback != null) {
				callback();
			}
		});
	}
}
