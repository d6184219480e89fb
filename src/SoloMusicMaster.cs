/*
 * One solo song chart per music ID and difficulty: name, composer, BPM, difficulty stars, highest
 * fan score, ticket item and count needed, and base fan and intimacy gains.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ ソロ楽曲マスターのデータ構造クラス
public class SoloMusicMaster : MasterBase<SoloMusicMaster> {
	//楽曲ID
	public int SoloMusicId { get; private set; }
	//難易度
	public int Difficulty { get; private set; }
	//楽曲名
	public string MusicName { get; private set; }
	//作曲者
	public string ComposerName { get; private set; }
	//BPM
	public int Bpm { get; private set; }
	//難易度星
	public int DifficultyStar { get; private set; }
	//最大獲得ファン数
	public int HighestScore { get; private set; }
	//消費チケットID
	public int UseTicketId { get; private set; }
	//消費チケット数
	public int UseTicketNum { get; private set; }
	//基礎獲得ファン数
	public int BaseFan { get; private set; }
	//基礎獲得親密度
	public int BaseIntimate { get; private set; }
	//登録日時
	public int CreateTime { get; private set; }
	//更新日時
	public int UpdateTime { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static SoloMusicMaster GetByPK(params long[] values) {
		// Two-part key: GetByPK(7, 2) finds song 7 at difficulty 2; values[1] is read only for
		// rows whose SoloMusicId matches, and missing pairs give null.
		return Load().FirstOrDefault(d => d.SoloMusicId == values[0] && d.Difficulty == values[1]);
	}
}
