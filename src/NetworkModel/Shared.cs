/*
 * Holds the battle data shared by the raid and scout boss result responses. BattleBase holds both
 * units, combo data, type matchup data and the turn array, and leaves Result abstract so Battle
 * can supply it from its own field. Result in turn holds the win flag, rewards, level-up flag and
 * the user's post-battle status. Turns list the attacker, team, damages, HP before and after, and
 * the skills present and activated. UserStatusForResult.Apply writes the post-battle status into
 * the player's live status, and CardTypeEffect.Any reports whether either side has any type
 * matchup data.
 */
namespace NetworkModel {
  using Donuts.Datas;
  using System.Linq;

  /// <summary>
  /// Abstract so that response classes can return a BattleBase from their Battle property while
  /// each subclass decides where Result comes from.
  /// </summary>
  public abstract class BattleBase {
    public abstract Result Result { get; }

    // プレイヤーのカードの情報
    [JsonField]
    public Unit playerUnit { get; private set; }
    // 敵カードの情報
    [JsonField]
    public Unit enemyUnit { get; private set; }
    // 連撃情報
    [JsonField]
    public ComboList combo { get; private set; }
    // タイプ相性関係情報の配列
    [JsonField]
    public CardTypeEffect cardTypeEffect { get; private set; }
    // 1ターン分の情報配列
    [JsonField]
    public Turn[] turn { get; private set; }
  }

  /// <summary>
  /// バトルの情報
  /// </summary>
  public class Battle : BattleBase {
    // バトル結果情報
    [JsonField]
    public Result result { get; private set; }

    /// <summary>
    /// Exposes the result read from the response through the abstract property.
    /// </summary>
    public override Result Result { get { return result; } }
  }

  /// <summary>
  /// バトル結果情報
  /// </summary>
  public class Result {
    // 勝敗フラグ(0:負け 1:勝ち)
    [JsonField]
    public long winOrLose { get; private set; }
    // 報酬アイテムの配列（勝利時のみ）
    [JsonField]
    public RewardItem[] rewardItemList { get; private set; }
    // 報酬（勝利時のみ）
    [JsonField]
    public Reward reward { get; private set; }
    // レベルアップしてるかどうか
    [JsonField]
    public bool levelUpFlg { get; private set; }
    // プレイヤーのステータス
    [JsonField]
    public UserStatusForResult userStatus { get; private set; }
  }

  /// <summary>
  /// リザルト用のユーザーステータス
  /// </summary>
  public class UserStatusForResult {
    // 現在のレベル
    [JsonField]
    public long level { get; private set; }
    // 現在の体力(スタミナ)
    [JsonField]
    public long stamina { get; private set; }
    // 現在の好感度(コミュ力)
    [JsonField]
    public long charisma { get; private set; }
    // 体力の回復完了時間
    [JsonField]
    public long staminaRecoveryTime { get; private set; }
    // 好感度の回復完了時間
    [JsonField]
    public long charismaRecoveryTime { get; private set; }
    // 上限友達人数
    [JsonField]
    public long maxFriendNum { get; private set; }
    // 現在の経験値
    [JsonField]
    public long exp { get; private set; }
    // 現在の所持金
    [JsonField]
    public long money { get; private set; }
    // 勝利数
    [JsonField]
    public long winNum { get; private set; }
    // 敗北数
    [JsonField]
    public long loseNum { get; private set; }

    /// <summary>
    /// Pushes these post-battle values into Player.Instance.UserStatus. A response reporting 0 wins
    /// and 0 losses is treated as carrying no record. A real 0-0 record and an absent one are
    /// therefore handled the same way: both are replaced by the counts already held in the live
    /// status before the copy.
    /// </summary>
    public void Apply() {
      UserStatus status = Player.Instance.UserStatus;
      if (winNum == 0 && loseNum == 0) {
        // 戦績はリザルトのレスポンスに含まれないため、ここで取得
        winNum = status.winNum;
        loseNum = status.loseNum;
      }
      // Copier.CopyProperty receives this object first and the live status second. winNum and
      // loseNum were settled above, so they hold a real record when the copy runs.
      Copier.CopyProperty(this, status);
    }
  }

  /// <summary>
  /// 報酬
  /// </summary>
  public class Reward {
    // 得た経験値
    [JsonField]
    public long rewardExp { get; private set; }
    // 得たMAP
    [JsonField]
    public long rewardMoney { get; private set; }
  }

  /// <summary>
  /// 報酬アイテム情報
  /// </summary>
  public class RewardItem {
    // 報酬種別
    [JsonField]
    public long rewardType { get; private set; }
    // 報酬ID
    [JsonField]
    public long rewardId { get; private set; }
    // 報酬数
    [JsonField]
    public long rewardNum { get; private set; }
  }

  /// <summary>
  /// ターン情報
  /// </summary>
  public class Turn {
    // ターン
    [JsonField]
    public long turnNum { get; private set; }
    // 戦闘スキルによる効果反映のリスト
    [JsonField]
    public SkillEffect[] skillEffectList { get; private set; }
    // 発動スキル情報
    [JsonField]
    public SkillActivated[] skillActivatedList { get; private set; }
    // 攻撃者
    [JsonField]
    public long attacker { get; private set; }
    // 攻撃側のチーム
    [JsonField]
    public long team { get; private set; }
    // ターンのダメージ
    [JsonField]
    public long[] damage { get; private set; }
    // 合計ダメージ
    [JsonField]
    public long totalDamage { get; private set; }
    // ターン消化前のHP
    [JsonField]
    public long beforeHp { get; private set; }
    // ターン消化後のHP
    [JsonField]
    public long afterHp { get; private set; }
  }

  /// <summary>
  /// 実際に発動した自分の戦闘スキル情報
  /// </summary>
  public class SkillActivated {
    // 戦闘スキル種別
    [JsonField]
    public long skillType { get; private set; }
    // 戦闘スキルID
    [JsonField]
    public long skillId { get; private set; }
    // 戦闘スキルの位置
    [JsonField]
    public long position { get; private set; }
    // エフェクト
    [JsonField]
    public long effect { get; private set; }
    // 倍率 or ダメージ量
    [JsonField]
    public long effectVolume { get; private set; }
  }

  /// <summary>
  /// ターン内に存在した自分の戦闘スキル情報
  /// </summary>
  public class SkillEffect {
    // 戦闘スキル種別
    [JsonField]
    public long skillType { get; private set; }
    // 戦闘スキルID
    [JsonField]
    public long skillId { get; private set; }
    // 戦闘スキルの位置
    [JsonField]
    public long position { get; private set; }
  }

  /// <summary>
  /// タイプ相性関係情報のタイプ情報
  /// </summary>
  public class CardTypeEffect {
    // プレイヤー側のタイプ相性情報の配列
    [JsonField]
    public TypeEffect[] playerTypeEffectList { get; private set; }
    // 敵側のタイプ相性関係情報の配列
    [JsonField]
    public TypeEffect[] enemyTypeEffectList { get; private set; }

    /// <summary>
    /// Evaluates left to right, so the enemy list is checked only when the player list is empty.
    /// Enumerable.Any throws ArgumentNullException on a null array, so each list it reaches must be
    /// present, even if empty.
    /// </summary>
    public bool Any() {
      return playerTypeEffectList.Any() || enemyTypeEffectList.Any();
    }
  }
}
