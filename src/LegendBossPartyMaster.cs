/*
 * One hard-mode party setup for a legend battle: the legend episode and level it belongs to, a
 * party name and type, and the background image and BGM names used for the fight.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ 伝説バトルハードモード編成マスターのデータ構造クラス
public class LegendBossPartyMaster : MasterBase<LegendBossPartyMaster> {
	//伝説ハードモード編成ID
	public int LegendBossPartyId { get; private set; }
	//伝説戦のエピソードＩＤ
	public int LegendId { get; private set; }
	//伝説レベル
	public int Level { get; private set; }
	//編成名
	public string PartyName { get; private set; }
	//編成ＩＤ
	public int PartyType { get; private set; }
	//背景画像名
	public string BgImageName { get; private set; }
	//戦場音楽ＩＤ
	public string BgmSoundName { get; private set; }
	//登録日時
	public int CreateTime { get; private set; }
	//更新日時
	public int UpdateTime { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static LegendBossPartyMaster GetByPK(params long[] values) {
		// Looks up by LegendBossPartyId alone; LegendId and Level are not checked, and no match
		// gives null.
		return Load().FirstOrDefault(d => d.LegendBossPartyId == values[0]);
	}
}
