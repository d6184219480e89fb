using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class CardMaster : MasterBase<CardMaster> {
	/// <summary>
	/// プロフィールカードが未設定の場合のデフォルト利用カードID
	/// </summary>
	private const long ZeroProfileCardID = 346;
	/// <summary>
	/// [PK] カードID
	/// </summary>
	public int CardId { get; private set; }
	/// <summary>
	/// キャラクターID
	/// </summary>
	public int CharacterId { get; private set; }
	/// <summary>
	/// ポテンシャルグループ
	/// </summary>
	public int PotentialGroup { get; private set; }
	/// <summary>
	/// レアリティ
	/// </summary>
	public int RarityId { get; private set; }
	/// <summary>
	/// カードタイプ
	/// </summary>
	public int CardTypeId { get; private set; }
	/// <summary>
	/// フェイシャルイメージID
	/// </summary>
	public int FacialImageId { get; private set; }
	/// <summary>
	/// カードメッセージID
	/// </summary>
	public int CardMessageId { get; private set; }
	/// <summary>
	/// コスト
	/// </summary>
	public int Cost { get; private set; }
	/// <summary>
	/// カード名
	/// </summary>
	public string CardName { get; private set; }
	/// <summary>
	/// 説明
	/// </summary>
	public string Description { get; private set; }
	/// <summary>
	/// 最大レベル
	/// </summary>
	public int MaxLevel { get; private set; }
	/// <summary>
	/// HP成長タイプ
	/// </summary>
	public int HpGrowType { get; private set; }
	/// <summary>
	/// ATK成長タイプ
	/// </summary>
	public int AttackGrowType { get; private set; }
	/// <summary>
	/// 初期HP
	/// </summary>
	public int DefaultHp { get; private set; }
	/// <summary>
	/// 初期ATK
	/// </summary>
	public int DefaultAttack { get; private set; }
	/// <summary>
	/// 最大HP
	/// </summary>
	public int MaxHp { get; private set; }
	/// <summary>
	/// 最大ATK
	/// </summary>
	public int MaxAttack { get; private set; }
	/// <summary>
	/// メンバースキルID
	/// </summary>
	public int MemberSkillId { get; private set; }
	/// <summary>
	/// リーダースキルID
	/// </summary>
	public int LeaderSkillId { get; private set; }
	/// <summary>
	/// 基礎経験値
	/// </summary>
	public int BasicExp { get; private set; }
	/// <summary>
	/// タイプポテンシャル
	/// </summary>
	public int TypePotential { get; private set; }
	/// <summary>
	/// スキルポテンシャル
	/// </summary>
	public int SkillPotential { get; private set; }
	/// <summary>
	/// #無効（数値として使っていない）
	/// </summary>
	public string ComboIds { get; private set; }
	/// <summary>
	/// ライブリーダースキルID
	/// </summary>
	public int LiveLeaderSkillId { get; private set; }
	/// <summary>
	/// ライブメンバースキルID
	/// </summary>
	public int LiveMemberSkillId { get; private set; }
	/// <summary>
	/// MAX親密度
	/// </summary>
	public int MaxIntimate { get; private set; }
	/// <summary>
	/// 削除フラグ
	/// </summary>
	public int DeleteFlg { get; private set; }
	/// <summary>
	/// PKによる取得
	/// </summary>
	public new static CardMaster GetByPK(params long[] values) {
		// Only values[0] is read, and it is compared against an int CardId; extra keys are
		// ignored, and calling with no keys throws IndexOutOfRangeException. A linear scan over
		// Load() on every call, returning null when no row matches.
		return Load().FirstOrDefault(d => d.CardId == values[0]);
	}
	/// <summary>
	/// キャラクターマスタ
	/// </summary>
	private CharacterMaster chara;

	public CharacterMaster CharacterMaster {
		get {
			// Cached on first read; a null lookup result is not cached, so a missing character is
			// looked up again on each access.
			return chara ?? (chara = CharacterMaster.GetByPK(CharacterId));
		}
	}

	/// <summary>
	/// スキルメンバーマスタ
	/// </summary>
	private SkillMemberMaster memberSkill;

	public SkillMemberMaster SkillMemberMaster {
		get {
			// Same lazy cache as CharacterMaster; a MemberSkillId with no matching row yields null
			// and repeats the lookup next time.
			return memberSkill ?? (memberSkill = SkillMemberMaster.GetByPK(MemberSkillId));
		}
	}

	/// <summary>
	/// スキルリーダーマスタ
	/// </summary>
	private SkillLeaderMaster leaderSkill;

	public SkillLeaderMaster SkillLeaderMaster {
		get {
			// Same lazy cache; a LeaderSkillId of 0 still runs the lookup, and the result is null
			// unless a row with id 0 exists.
			return leaderSkill ?? (leaderSkill = SkillLeaderMaster.GetByPK(LeaderSkillId));
		}
	}

	/// <summary>
	/// カードメッセージマスタ（一括取得用）
	/// </summary>
	private List<CardMessageMaster> message;

	public List<CardMessageMaster> CardMessageMasterList {
		get {
			// Collects every message row sharing this CardMessageId, ordered by MessageType. The
			// list is built once and never refreshed, so later master reloads are not reflected.
			// An empty list is cached as it is, not null.
			return message ?? (message = CardMessageMaster.Load().Where(m => m.CardMessageId == CardMessageId).OrderBy(m => m.MessageType).ToList());
		}
	}

	/// <summary>
	/// キャラクターボイスマスタ（一括取得用）
	/// </summary>
	private List<CharacterVoiceMaster> voices;

	/// <summary>
	/// Returns the first voice row of the given type for this card's character, or null when none
	/// exists; Rate is not consulted here.
	/// </summary>
	public CharacterVoiceMaster GetCharacterVoiceMaster(CharacterVoiceType type) {
		if(voices == null) {
			// All voice rows for the character are fetched once per card instance and reused for
			// every voice type.
			voices = CharacterVoiceMaster.FindAll(m => m.CharacterId == this.CharacterId);
		}
		return voices.FirstOrDefault(v => v.Type == (int)type);
	}

	/// <summary>
	/// ライブスキルメンバーマスタ
	/// </summary>
	private LiveSkillMemberMaster liveSkill;

	public LiveSkillMemberMaster LiveSkillMemberMaster {
		get {
			// Same lazy cache keyed by LiveMemberSkillId; null when no row matches.
			return liveSkill ?? (liveSkill = LiveSkillMemberMaster.GetByPK(LiveMemberSkillId));
		}
	}

	/// <summary>
	/// ライブスキルリーダーマスタ
	/// </summary>
	private LiveSkillLeaderMaster liveLeaderSkill;

	public LiveSkillLeaderMaster LiveSkillLeaderMaster {
		get {
			// Same lazy cache keyed by LiveLeaderSkillId; null when no row matches.
			return liveLeaderSkill ?? (liveLeaderSkill = LiveSkillLeaderMaster.GetByPK(LiveLeaderSkillId));
		}
	}

	/// <summary>
	/// カードタイプマスタ
	/// </summary>
	private CardTypeMaster cardType;

	public CardTypeMaster CardTypeMaster {
		get {
			// Same lazy cache keyed by CardTypeId.
			return cardType ?? (cardType = CardTypeMaster.GetByPK(CardTypeId));
		}
	}

	/// <summary>
	/// レアリティマスタ
	/// </summary>
	private RarityMaster rarity;

	public RarityMaster RarityMaster {
		get {
			// Same lazy cache keyed by RarityId.
			return rarity ?? (rarity = RarityMaster.GetByPK(RarityId));
		}
	}

	public Rarity Rarity {
		get {
			// Direct cast; a RarityId with no matching enum member still yields a Rarity value,
			// and IsSpecial then reports false.
			return (Rarity) RarityId;
		}
	}

	/// <summary>
	/// True only for the four S rarities listed.
	/// </summary>
	public bool IsSpecial {
		get {
			switch(Rarity) {
				case Rarity.BronzeS:
				case Rarity.SilverS:
				case Rarity.GoldS:
				case Rarity.PlatinumS:
					return true;
				default:
					return false;
			}
		}
	}

	public static CardMaster GetOrDefault(long id) {
		// An id of 0 means no profile card is set and falls back to ZeroProfileCardID; any other
		// id, even one not present, is looked up as given.
		return GetByPK(id != 0 ? id : ZeroProfileCardID);
	}

	public static string GetCardFileName(long cardId) {
		// The id is zero-padded to five digits, for example 42 becomes card_m_00042.jpg. Ids above
		// 99999 are not padded or truncated and simply print in full.
		return "card_m_" + cardId.ToString("D5") + ".jpg";
	}

	public string GetCardFileName() {
		return GetCardFileName(CardId);
	}

	public static string GetCardFaceFileName(long faceId) {
		// Keyed by facial image id rather than card id; 7 gives card_chara_face_00007.jpg.
		return "card_chara_face_" + faceId.ToString("D5") + ".jpg";
	}

	public string GetCardFaceFileName() {
		return GetCardFaceFileName(FacialImageId);
	}

	public static string GetStandUpIllustFileName(long faceId) {
		// Shares FacialImageId with the face file, but the extension is .png and not .jpg.
		return "card_chara_" + faceId.ToString("D5") + ".png";
	}

	public string GetStandUpIllustFileName() {
		return GetStandUpIllustFileName(FacialImageId);
	}

	/// <summary>
	/// カードの詳細画面にポテンシャルタブがあるかどうか
	/// </summary>
	public bool HasPotentialTab() {
		bool flag = true;
		// A card of NoType never shows the potential tab.
		flag &= (CardTypeId != (int)CardType.NoType);
		// A card with no leader skill has no potential tab.
		flag &= (LeaderSkillId != 0); // リーダースキル無しではない
		return flag;
	}

	public void PlayVoice(CharacterVoiceType voiceType, System.Action callback = null) {
		var currentVoice = GetCharacterVoiceMaster(voiceType);
		// When this character has no voice of the given type, only the callback is invoked.
		if(currentVoice == null) {
			if(callback != null) {
				callback();
			}
			return;
		}
		currentVoice.PlayVoice(callback);
	}
}
