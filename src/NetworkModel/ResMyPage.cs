using Donuts.Datas;
using Donuts.Network;
namespace NetworkModel
{
    /// <summary>
    /// マイページ
    /// </summary>
    public class ResMyPage : BaseResponse
    {
        /// <summary> APIパス </summary>
        public static string ApiName = "mypage";

        /// <summary>
        /// ユーザステータス情報
        /// </summary>
        [JsonField]
        public UserStatusForPointChange userStatus { get; private set; }
        /// <summary>
        /// ニューインフォメーションの有り無し
        /// </summary>
        [JsonField]
        public bool newInformation { get; private set; }
        /// <summary>
        /// 付与情報
        /// </summary>
        [JsonField]
        public Present present { get; private set; }
        /// <summary>
        /// 解放中のイベント情報
        /// </summary>
        [JsonField]
        public long openEventType { get; private set; }
        /// <summary>
        /// 解放中のイベント情報
        /// </summary>
        [JsonField]
        public string openEventUrl { get; private set; }
        /// <summary>
        /// レイドバトル情報
        /// </summary>
        [JsonField]
        public RaidBattle raidBattle { get; private set; }
        /// <summary>
        /// ログインボーナス情報
        /// </summary>
        [JsonField]
        public LoginBonus loginBonus { get; private set; }
        /// <summary>
        /// バナー情報
        /// </summary>
        [JsonField]
        public Banner[] banner { get; private set; }
        /// <summary>
        /// アンロック済みの最新のスカウト情報
        /// </summary>
        [JsonField]
        public NewestScout newestScout { get; private set; }
        /// <summary>
        /// 利用可能なキャラからランダム
        /// </summary>
        [JsonField]
        public string message { get; private set; }
        /// <summary>
        /// キャラクター情報
        /// </summary>
        [JsonField]
        public Character character { get; private set; }
        /// <summary>
        /// 背景情報
        /// </summary>
        [JsonField]
        public Background[] background { get; private set; }
    }

    /// <summary>
    /// 背景情報
    /// </summary>
    public class Background
    {
        /// <summary>
        /// 背景マスタID
        /// </summary>
        [JsonField]
        public long id { get; private set; }
        /// <summary>
        /// 背景画像
        /// </summary>
        [JsonField]
        public string filename { get; private set; }
    }

    /// <summary>
    /// キャラクター情報
    /// </summary>
    public class Character
    {
        /// <summary>
        /// プロフィールのカードID
        /// </summary>
        [JsonField]
        public long cardId { get; private set; }
        /// <summary>
        /// ボイスダウンロード済みフラグ
        /// </summary>
        [JsonField]
        public bool voiceDownloadFlg { get; private set; }
        /// <summary>
        /// キャラボイス
        /// </summary>
        [JsonField]
        public CharaVoice[] charaVoice { get; private set; }
    }

    /// <summary>
    /// キャラボイス
    /// </summary>
    public class CharaVoice
    {
        /// <summary>
        /// メッセージ
        /// </summary>
        [JsonField]
        public string message { get; private set; }
        /// <summary>
        /// ボイスタイプ
        /// </summary>
        [JsonField]
        public long type { get; private set; }
        /// <summary>
        /// 再生確率
        /// </summary>
        [JsonField]
        public long rate { get; private set; }
        /// <summary>
        /// ファイル名
        /// </summary>
        [JsonField]
        public string filename { get; private set; }
    }

    /// <summary>
    /// アンロック済みの最新のスカウト情報
    /// </summary>
    public class NewestScout
    {
        /// <summary>
        /// 都市ID
        /// </summary>
        [JsonField]
        public long cityId { get; private set; }
        /// <summary>
        /// エリアID
        /// </summary>
        [JsonField]
        public long areaId { get; private set; }
        /// <summary>
        /// scoutID
        /// </summary>
        [JsonField]
        public long scoutId { get; private set; }
    }

    /// <summary>
    /// バナー情報
    /// </summary>
    public class Banner
    {
        /// <summary>
        /// バナー種別　1：バナー　2:告知
        /// </summary>
        [JsonField]
        public long bannerType { get; private set; }
        /// <summary>
        /// バナーURL
        /// </summary>
        [JsonField]
        public string url { get; private set; }
        /// <summary>
        /// 画像パス
        /// </summary>
        [JsonField]
        public string imgPath { get; private set; }
    }

    /// <summary>
    /// ログインボーナス情報
    /// </summary>
    public class LoginBonus
    {
        /// <summary>
        /// ログインボーナスID
        /// </summary>
        [JsonField]
        public long loginBonusId { get; private set; }
        /// <summary>
        /// ログインボーナス受け取り済みか否か
        /// </summary>
        [JsonField]
        public bool getBonus { get; private set; }
        /// <summary>
        /// ログイン日数
        /// </summary>
        [JsonField]
        public long loginCount { get; private set; }
        /// <summary>
        /// シナリオカットイン情報
        /// </summary>
        [JsonField]
        public ScenarioCutin scenarioCutin { get; private set; }
    }

    /// <summary>
    /// シナリオカットイン情報
    /// </summary>
    public class ScenarioCutin : AdvInfoBase
    {
        /// <summary>
        /// 再生スクリプト番号
        /// </summary>
        [JsonField]
        public long scriptFirstNum { get; private set; }
        /// <summary>
        /// 再生スクリプト番号
        /// </summary>
        [JsonField]
        public long scriptSecondNum { get; private set; }
        /// <summary>
        /// 再生スクリプト番号
        /// </summary>
        [JsonField]
        public long scriptThirdNum { get; private set; }
    }

    /// <summary>
    /// レイドバトル情報
    /// </summary>
    public class RaidBattle
    {
        /// <summary>
        /// レイド許可=1,以後省略。非受注かどうかはレイドAPI取得時に判定する
        /// </summary>
        [JsonField]
        public long raidRequest { get; private set; }
    }

    /// <summary>
    /// 付与情報
    /// </summary>
    public class Present
    {
        /// <summary>
        /// 付与情報数
        /// </summary>
        [JsonField]
        public long presentNum { get; private set; }
    }

    /// <summary>
    /// ユーザステータス情報
    /// </summary>
    public class UserStatusForPointChange
    {
        /// <summary>
        /// プロデュースポイント（スタミナポイント）
        /// </summary>
        [JsonField]
        public long stamina { get; private set; }
        /// <summary>
        /// Pファンポイント（コミュニケーションポイント）
        /// </summary>
        [JsonField]
        public long charisma { get; private set; }
        /// <summary>
        /// プロデュースポイント（スタミナポイント）の最大値
        /// </summary>
        [JsonField]
        public long maxStamina { get; private set; }
        /// <summary>
        /// Pファンポイント（コミュニケーションポイント）の最大値
        /// </summary>
        [JsonField]
        public long maxCharisma { get; private set; }
        /// <summary>
        /// プロデュースポイント（スタミナポイント）の回復時間(sec)
        /// </summary>
        [JsonField]
        public long staminaRecoveryTime { get; private set; }
        /// <summary>
        /// Pファンポイント（コミュニケーションポイント）の回復時間(sec)
        /// </summary>
        [JsonField]
        public long charismaRecoveryTime { get; private set; }
    }
}
