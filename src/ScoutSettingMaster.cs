/*
 * Background setup for one scout city and area: back image and BGM names, the maximum number of
 * animated pictures and their float reappear rate, and anime line and picture ID lists kept as
 * single strings.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ スカウト背景設定マスターのデータ構造クラス
public class ScoutSettingMaster : MasterBase<ScoutSettingMaster> {
	//スカウト開催都市ID
	public int CityId { get; private set; }
	//スカウト開催エリアID
	public int AreaId { get; private set; }
	//最背面背景画像名
	public string BgImageName { get; private set; }
	//BGM名称
	public string BgmSoundName { get; private set; }
	//登場上限数
	public int AnimePictMaxCount { get; private set; }
	//再登場間隔率
	public float AnimePictRepopRate { get; private set; }
	//アニメ背景ＩＤ（最大20個）
	public string AnimeLineIds { get; private set; }
	//背景画像Ｍｅｓｈ名（最大20個）
	public string AnimePictIds { get; private set; }
	//登録日時
	public int CreateTime { get; private set; }
	//更新日時
	public int UpdateTime { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static ScoutSettingMaster GetByPK(params long[] values) {
		// Two-part key: values[0] is the city and values[1] the area, so GetByPK(3, 1) finds city
		// 3, area 1; both must be supplied.
		return Load().FirstOrDefault(d => d.CityId == values[0] && d.AreaId == values[1]);
	}
}
