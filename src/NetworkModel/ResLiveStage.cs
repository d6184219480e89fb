/*
 * Models for the live unit and login responses, plus player-side records for units, cards, items,
 * potentials and sale prices. JSON-mapped properties have private setters, and a few methods
 * change them after later actions. Several types cache master data or Player lookups in private
 * fields on first read and keep them until a clear method resets them. UserUnit.SetMain and
 * UserCard.GetPrice read the shared Player singleton, and SetMain also writes its unit list back.
 */
using System.Collections.Generic;
using System.Linq;
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel {
  public class ResLiveStageUnit : BaseResponse {
    public static string ApiName = "live/unit";

    [JsonField]
    public string message { get; private set; }
    [JsonField]
    public LiveStageUnit[] unitList { get; private set; }
  }

  public class LiveStageUnit {
    [JsonField]
    public long userUnitId { get; private set; }
    [JsonField]
    public long unitCardNum { get; private set; }
    [JsonField]
    public long unitTotalTension { get; private set; }
    [JsonField]
    public long unitAtkSum { get; private set; }
    [JsonField]
    public long unitAtkWeightedSum { get; private set; }
    [JsonField]
    public UnitMemberDetail[] unitMemberList { get; private set; }
  }

  /// <summary>
  /// Adds stats and skill texts to the inherited member fields. It also serves as a live-stage
  /// leader through the interface member below.
  /// </summary>
  public class UnitMemberDetail : UnitMember, ILiveStageIcon, ILiveStageLeader {
    [JsonField]
    public long atk { get; private set; }
    [JsonField]
    public long hp { get; private set; }
    [JsonField]
    public long level { get; private set; }
    [JsonField]
    public long maxAtk { get; private set; }
    [JsonField]
    public long maxHp { get; private set; }
    [JsonField]
    public long maxIntimate { get; private set; }
    [JsonField]
    public long maxLevel { get; private set; }
    [JsonField]
    public string liveLeaderSkillName { get; private set; }
    [JsonField]
    public string liveLeaderSkillDescription { get; private set; }
    [JsonField]
    public string liveSkillName { get; private set; }
    [JsonField]
    public string liveSkillDescription { get; private set; }

    /// <summary>
    /// Explicit implementation that forwards the inherited cardId. It is reachable only through an
    /// ILiveStageLeader reference.
    /// </summary>
    long ILiveStageLeader.cardId {
      get { return cardId; }
    }
  }

  public class Tutorial {
    [JsonField]
    public bool tutorialFlg { get; private set; }
    [JsonField]
    public long tutorialId { get; private set; }
  }

  public class ResLogin : BaseResponse {
    public static string ApiName = "login";

    [JsonField]
    public UserStatus userStatus { get; private set; }
    [JsonField]
    public UserCard[] userCardList { get; private set; }
    [JsonField]
    public UserCardPotential[] userCardPotential { get; private set; }
    [JsonField]
    public UserUnit[] userUnitList { get; private set; }
    [JsonField]
    public UserEventUnit[] userEventUnitList { get; private set; }
    [JsonField]
    public UserItem[] userItemList { get; private set; }
    [JsonField]
    public long staminaRecoverySecond { get; private set; }
    [JsonField]
    public long charismaRecoverySecond { get; private set; }
    [JsonField]
    public bool legendBossExistsFlg { get; private set; }
    [JsonField]
    public UserCardSell userCardSell { get; private set; }
  }

  public class UserCardSell {
    [JsonField]
    public long version { get; private set; }
    [JsonField]
    public Param[] paramList { get; private set; }
    [JsonField]
    public Rarity[] rarityList { get; private set; }
    [JsonField]
    public DesignatedCard[] designatedCardList { get; private set; }
  }

  public class DesignatedCard {
    [JsonField]
    public long designatedCardId { get; private set; }
    [JsonField]
    public long designatedCardValue { get; private set; }
  }
  public class Rarity {
    [JsonField]
    public long rarityId { get; private set; }
    [JsonField]
    public long rarityValue { get; private set; }
  }
  public class Param {
    [JsonField]
    public long paramId { get; private set; }
    [JsonField]
    public long paramValue { get; private set; }
  }
  public class UserItem {
    [JsonField]
    public long itemId { get; private set; }
    [JsonField]
    public long itemNum { get; private set; }

    /// <summary>
    /// Cache for Master. It is filled on first read and emptied by ClearMasterCache.
    /// </summary>
    ItemMaster master;
    /// <summary>
    /// ItemMaster
    /// </summary>
    public ItemMaster Master {
      get {
        // If GetByPK returns null, the field stays null and the lookup repeats on every read.
        if(master == null)
          master = ItemMaster.GetByPK(itemId);
        return master;
      }
    }

    /// <summary>
    /// Changes only the local count. Nothing here sends it to the server.
    /// </summary>
    public void SetItemNumber(long itemNumber) {
      this.itemNum = itemNumber;
    }

    public void ClearMasterCache() {
      // Forces the next Master read to look itemId up again.
      master = null;
    }
  }

  public class UserEventUnit : UserUnitBase {
    public static UserEventUnit CreateDummy() {
      UserEventUnit userEventUnit = new UserEventUnit();
      // Gives an empty array rather than null, so code iterating the dummy's cards sees zero
      // entries.
      userEventUnit.unitCardList = new UnitCard[0];
      return userEventUnit;
    }
  }

  public class UserUnit : UserUnitBase {
    /// <summary>
    /// Character reported as UnitId for defense units, in place of the last letter of the unit
    /// name.
    /// </summary>
    const char DefenseId = '6';
    [JsonField]
    public long userUnitId { get; private set; }

    [JsonField]
    public bool mainUnitFlg { get; private set; }

    [JsonField]
    public bool defenseUnitFlg { get; private set; }

    public char UnitId {
      get {
        // Other units use the last character of unitName, so "Unit3" gives '3'.
        return defenseUnitFlg ? DefenseId : unitName[unitName.Length - 1];
      }
    }

    public void SetMain() {
      // Clears the flag on the unit Player reports as main before setting it here. If this unit
      // was already main, it simply ends up flagged again.
      Player.Instance.GetMainUnit().mainUnitFlg = false;
      mainUnitFlg = true;
      List<UserUnit> list = System.Linq.Enumerable.ToList(Player.Instance.UserUnitList);
      // Moves each flagged unit to the front. After RemoveAt(i) and Insert(0), the items before i
      // shift right by one, and the item after i keeps its index, so none is skipped. Example:
      // [A,B,C] with C main becomes [C,A,B].
      for(int i = 0; i < list.Count; i++) {
        if(list[i].mainUnitFlg) {
          UserUnit tmp = list[i];
          list.RemoveAt(i);
          list.Insert(0, tmp);
        }
      }
      // Replaces Player's unit list with the reordered array, so the main unit comes first.
      Player.Instance.UpdateUserList(list.ToArray());
    }
  }

  public class UnitCard {
    /// <summary>
    /// Cache for the UserCard property. It is never cleared here.
    /// </summary>
    UserCard userCard;

    [JsonField]
    public long group { get; private set; }
    [JsonField]
    public long position { get; private set; }
    [JsonField]
    public long userCardId { get; private set; }

    public UserCard UserCard {
      get {
        if(userCard == null)
          userCard = Player.Instance.UserCardList.First(c => c.userCardId == userCardId);

        return userCard;
      }
    }
  }

  public class UserCardPotential {
    [JsonField]
    public long potentialGroup { get; private set; }
    [JsonField]
    public Potential[] potentialList { get; private set; }

    /// <summary>
    /// Built once from CardMaster order and reused afterwards.
    /// </summary>
    List<Potential> orderedList;
    public List<Potential> PotentialList {
      get {
        if(orderedList == null) {
          orderedList = new List<Potential>();
          // Walks the masters of this potential group in the order FindAll returns them.
          // Array.Find yields null where no entry has that card type, so the list may hold nulls,
          // and its length equals the master count rather than potentialList's length.
          foreach(var master in CardMaster.FindAll(m => m.PotentialGroup == potentialGroup)) {
            Potential p = System.Array.Find(potentialList, (item) => item.cardTypeId == master.CardTypeId);
            orderedList.Add(p);
          }
        }
        return orderedList;
      }
    }

    public CardMaster Master(long cardTypeId) {
      // Looks up a master by group and card type without touching the cached ordered list.
      return CardMaster.Find(m => m.PotentialGroup == potentialGroup && m.CardTypeId == cardTypeId);
    }
  }

  public class Potential {
    [JsonField]
    public long cardTypeId { get; private set; }
    /// <summary>
    /// 解放数
    /// </summary>
    [JsonField]
    public long potential { get; private set; }
  }

  public class UserCard : UserCardBase {
    /// <summary>
    /// Caches for Potential and CurrentPotential. ClearCache resets both.
    /// </summary>
    UserCardPotential potential;
    Potential currentPotential;

    [JsonField]
    public long userCardId { get; private set; }
    [JsonField]
    public long level { get; private set; }
    [JsonField]
    public long exp { get; private set; }
    [JsonField]
    public long leaderSkillId { get; private set; }
    [JsonField]
    public bool leaderSkillFlg { get; private set; }
    [JsonField]
    public long intimatePoint { get; private set; }
    [JsonField]
    public bool newFlg { get; private set; }

    /// <summary>
    /// カードのポテンシャル情報を取得
    /// </summary>
    public UserCardPotential Potential {
      get {
        if(potential == null)
          potential = Player.Instance.UserCardPotential.FirstOrDefault(p => p.potentialGroup == Master.PotentialGroup);
        return potential;
      }
    }

    /// <summary>
    /// 現在のカードのポテンシャル情報を取得
    /// </summary>
    public Potential CurrentPotential {
      get {
        // Searches only when group data exists, and picks the entry for this card's own type.
        if(currentPotential == null && Potential != null)
          currentPotential = Potential.potentialList.FirstOrDefault(p => p.cardTypeId == Master.CardTypeId);
        return currentPotential;
      }
    }

    public bool Locked {
      get {
        // Kept only in local save data under "cardLocked" plus the id, for example "cardLocked42".
        // Any positive stored value reads as locked.
        return SaveManager.GetInt("cardLocked" + userCardId, 0) > 0;
      }
      set {
        SaveManager.SetInt("cardLocked" + userCardId, value ? 1 : 0);
      }
    }

    /// <summary>
    /// Returns how far exp has moved through the current level. The master row for level+1 gives
    /// the total exp needed to reach it and that level's span, and their difference is where the
    /// current level starts. Example: AccumulateExp 300, NecessaryExp 100 and exp 250 give
    /// (250-200)/100 = 0.5. At max level the result is 1.
    /// </summary>
    public float GetExpProgress() {
      if(level == Master.MaxLevel) {
        return 1f;
      } else {
        var levelMaster = CardLevelMaster.GetByPK(level + 1, Master.RarityId);
        return (float)(exp - (levelMaster.AccumulateExp - levelMaster.NecessaryExp)) / levelMaster.NecessaryExp;
      }
    }

    public bool IsLeaderSkillLocked() {
      // With no potential data, the leader skill counts as unlocked.
      if(CurrentPotential == null)
        return false;
      // Locked while the released count is below the skill's required potential.
      return CurrentPotential.potential < Master.SkillPotential;
    }

    /// <summary>
    /// Resets the base master cache and both potential caches, so the next read recomputes them
    /// from current data.
    /// </summary>
    public void ClearCache() {
      ClearMasterCache();
      potential = null;
      currentPotential = null;
    }

    /// <summary>
    /// Copies the post-live intimacy, atk and hp from the reward into this card.
    /// </summary>
    public void UpdateFromLiveStage(CardReward reward) {
      intimatePoint = reward.intimatePoint;
      atk = reward.newAtkPoint;
      hp = reward.newHpPoint;
    }

    public CardMaster GetPotentialCard(long cardTypeId) {
      return CardMaster.Find(m => m.PotentialGroup == Master.PotentialGroup && m.CardTypeId == cardTypeId);
    }

    /// <summary>
    /// Three pricing paths. Without a sell table, the price is the rarity base rate times
    /// (10+level)/10, for example 100 at level 5 gives 150. With a table, a designated card
    /// matching cardId returns its fixed value. Otherwise the price is the rarity value times
    /// (param0 + param1*level)/1000, truncated.
    /// </summary>
    public int GetPrice() {
      if(Player.Instance.UserCardSell == null) {
        // Falls back to rarity index 1 when cardId is 0, and otherwise uses the master's rarity.
        int index = 1;//N
        if(cardId != 0)
          index = Master.RarityId;

        int rate = Master.RarityMaster.RaritySalePriceBase[index];
        return (int)(rate * (10 + level) / 10);
      } else if(Player.Instance.UserCardSell.designatedCardList != null) {
        foreach(var designatedCard in Player.Instance.UserCardSell.designatedCardList) {
          if(cardId == designatedCard.designatedCardId) {
            return (int)designatedCard.designatedCardValue;
          }
        }
      }
      // Stays 0 when no rarity entry matches, which makes the final price 0.
      long designatedCardValue = 0;
      foreach(var rarity in Player.Instance.UserCardSell.rarityList) {
        if(Master.RarityId == rarity.rarityId) {
          designatedCardValue = rarity.rarityValue;
          break;
        }
      }
      // Needs at least two param entries, otherwise the price is 0. Only the count is checked, so
      // an id 0 or 1 that is missing leaves its value at 0.
      if(Player.Instance.UserCardSell.paramList.Length < 2) {
        return 0;
      }
      long paramId0 = 0;
      long paramId1 = 0;
      foreach(var param in Player.Instance.UserCardSell.paramList) {
        if(param.paramId == 0)
          paramId0 = param.paramValue;
        if(param.paramId == 1)
          paramId1 = param.paramValue;
      }
      // Computed in long and then truncated. Example: rarity value 200, param0 1000, param1 50 and
      // level 10 give 200*1500/1000 = 300.
      return (int)(designatedCardValue * (paramId0 + paramId1 * level) / 1000);
    }
  }

  public class UserStatus {
    [JsonField]
    public long userId { get; private set; }
    [JsonField]
    public string userName { get; private set; }
    [JsonField]
    public long level { get; private set; }
    [JsonField]
    public long exp { get; private set; }
    [JsonField]
    public long userTypeId { get; private set; }
    [JsonField]
    public long stamina { get; private set; }
    [JsonField]
    public long charisma { get; private set; }
    [JsonField]
    public long money { get; private set; }
    [JsonField]
    public long coin { get; private set; }
    [JsonField]
    public long connectionPoint { get; private set; }
    [JsonField]
    public long studioRank { get; private set; }
    [JsonField]
    public long totalFan { get; private set; }
    [JsonField]
    public long cardNum { get; private set; }
    [JsonField]
    public long maxCardNum { get; private set; }
    [JsonField]
    public long winNum { get; private set; }
    [JsonField]
    public long loseNum { get; private set; }
    [JsonField]
    public long maxFriendNum { get; private set; }
    [JsonField]
    public long profileCardId { get; private set; }
    [JsonField]
    public long dormitoryNum { get; private set; }
    [JsonField]
    public long maxDormitoryNum { get; private set; }
    [JsonField]
    public long staminaRecoveryTime { get; private set; }
    [JsonField]
    public long charismaRecoveryTime { get; private set; }
    [JsonField]
    public bool raidRequestFlg { get; private set; }
    [JsonField]
    public bool greetingFlg { get; private set; }
    [JsonField]
    public bool gachaChanceVariationFlg { get; private set; }
    [JsonField]
    public string userCode { get; private set; }

    [JsonField]
    public long maxStamina { get; private set; }
    [JsonField]
    public long maxCharisma { get; private set; }
    /// <summary>
    /// These properties carry no JsonField attribute, unlike the ones above.
    /// </summary>
    public long nextLvExp { get; private set; }
    public long nextRankExp { get; private set; }
    public long statusPoint { get; private set; }

    public string comment { get; private set; }

    public void UpdateFromUseStaminaItem(UserStatusForUseItem status) {
      // Updates only stamina and its recovery time after an item is used, leaving every other
      // field as it was.
      this.stamina = status.stamina;
      this.staminaRecoveryTime = status.staminaRecoveryTime;
    }

    public void UpdateFromUseCharismaItem(UserStatusForUseItem status) {
      // Same pattern as the stamina update, for charisma and its recovery time.
      this.charisma = status.charisma;
      this.charismaRecoveryTime = status.charismaRecoveryTime;
    }

    public void UpdateProfileCardId(long newProfileCardId) {
      profileCardId = newProfileCardId;
    }

    public void UpdateUserName(string name) {
      userName = name;
    }
    public void UpdateUserTypeId(long id) {
      userTypeId = id;
    }
  }
}
