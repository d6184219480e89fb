namespace NetworkModel
{
    using P31RestKit;
    using Donuts;
    using Donuts.Datas;
    using Donuts.Network;
    using UnityEngine;
    using System.Runtime.Serialization.Json;

    public class Res7thCoinMain : BaseResponse
    {
        public static string ApiName = "shop/coin/main";

        [JsonField]
        public SaleCoin[] saleCoinList
        {
            get;
            private set;
        }

        [JsonField]
        public UserStatusFor7thCoinMain userStatus
        {
            get;
            private set;
        }
    }

    public class UserStatusFor7thCoinMain
    {
        [JsonField]
        public long coin
        {
            get;
            private set;
        }
    }
    
    /// <summary>
    /// productId is a string key apart from the numeric saleCoinId; both identify the same offer.
    /// </summary>
    public class SaleCoin
    {
        [JsonField]
        public long saleCoinId
        {
            get;
            private set;
        }

        [JsonField]
        public string productId
        {
            get;
            private set;
        }

        [JsonField]
        public string saleCoinName
        {
            get;
            private set;
        }

        [JsonField]
        public long saleCoinNum
        {
            get;
            private set;
        }

        [JsonField]
        public long price
        {
            get;
            private set;
        }
    }
    
    public class ResBattleHistory : BaseResponse
    {
        public static string ApiName = "stage/battle/history";

        [JsonField]
        public HistoryForBattleHistory[] historyList
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// winOrLose and battleType come as raw numbers, with no enum mapping here.
    /// </summary>
    public class HistoryForBattleHistory
    {
        [JsonField]
        public long userId
        {
            get;
            private set;
        }

        [JsonField]
        public string userName
        {
            get;
            private set;
        }

        [JsonField]
        public string battleDate
        {
            get;
            private set;
        }

        [JsonField]
        public long profileCardId
        {
            get;
            private set;
        }

        [JsonField]
        public long winOrLose
        {
            get;
            private set;
        }

        [JsonField]
        public long collectionItemId
        {
            get;
            private set;
        }

        [JsonField]
        public long money
        {
            get;
            private set;
        }

        [JsonField]
        public long battleType
        {
            get;
            private set;
        }

        [JsonField]
        public bool trapFlg
        {
            get;
            private set;
        }
    }

    public class ResCardCheck : BaseResponse
    {
        public static string ApiName = "player/card/check";

        [JsonField]
        public bool isNew
        {
            get;
            private set;
        }
    }

    public class ResCollection : BaseResponse
    {
        public static string ApiName = "collection/main";

        [JsonField]
        public UserCollectionSet[] userCollectionSetList
        {
            get;
            private set;
        }
    }

    public class UserCollectionSet
    {
        [JsonField]
        public long collectionSetId
        {
            get;
            private set;
        }

        [JsonField]
        public long completeCount
        {
            get;
            private set;
        }

        [JsonField]
        public UserCollectionItem[] userCollectionItemList
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// retentionNum and trapNum are separate counts for the same collection item.
    /// </summary>
    public class UserCollectionItem
    {
        [JsonField]
        public long collectionItemId
        {
            get;
            private set;
        }

        [JsonField]
        public long retentionNum
        {
            get;
            private set;
        }

        [JsonField]
        public long trapNum
        {
            get;
            private set;
        }
    }

    public class ResCollectionTrap : BaseResponse
    {
        public static string ApiName = "collection/trap";
    }
    
    public class ResConnectionShopResult : BaseResponse
    {
        public static string ApiName = "shop/connection/result";

        [JsonField]
        public UserStatusForConnectionShopResult userStatus
        {
            get;
            private set;
        }
    }

    public class UserStatusForConnectionShopResult
    {
        [JsonField]
        public long connectionPoint
        {
            get;
            private set;
        }
    }
    
    public class ResDistributePoint : BaseResponse
    {
        public static string ApiName = "player/point/main";

        [JsonField]
        public UserStatusForDistributePoint userStatus
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Adds the comment and the free statusPoint to the base point status.
    /// </summary>
    public class UserStatusForDistributePoint : UserStatusForPointChange
    {
        [JsonField]
        public string comment
        {
            get;
            private set;
        }

        [JsonField]
        public long statusPoint
        {
            get;
            private set;
        }
    }
    
    /// <summary>
    /// Returns current and max values plus recovery times after points are assigned.
    /// </summary>
    public class ResDistributePointExe : BaseResponse
    {
        public static string ApiName = "player/point/result";

        [JsonField]
        public long stamina
        {
            get;
            private set;
        }

        [JsonField]
        public long charisma
        {
            get;
            private set;
        }

        [JsonField]
        public long maxStamina
        {
            get;
            private set;
        }

        [JsonField]
        public long maxCharisma
        {
            get;
            private set;
        }

        [JsonField]
        public long staminaRecoveryTime
        {
            get;
            private set;
        }

        [JsonField]
        public long charismaRecoveryTime
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Dormitory in and out share the status in ResDormitoryBase; only the out reply also returns
    /// cards.
    /// </summary>
    public class ResDormitoryInResult : ResDormitoryBase
    {
        public static string ApiName = "dormitory/in";
    }
    public class UserStatusForDormitoryResult
    {
        [JsonField]
        public long cardNum
        {
            get;
            private set;
        }

        [JsonField]
        public long dormitoryNum
        {
            get;
            private set;
        }
    }
    public class ResDormitoryBase : BaseResponse
    {
        [JsonField]
        public UserStatusForDormitoryResult userStatus
        {
            get;
            private set;
        }
    }
    public class ResDormitoryMain : BaseResponse
    {
        public static string ApiName = "dormitory/main";

        [JsonField]
        public UserCard[] dormitoryCardList
        {
            get;
            private set;
        }
    }
    public class ResDormitoryOutResult : ResDormitoryBase
    {
        public static string ApiName = "dormitory/out";

        [JsonField]
        public UserCard[] userCardList
        {
            get;
            private set;
        }

        [JsonField]
        public UserCardPotential[] userCardPotential
        {
            get;
            private set;
        }
    }

    public class ResDownloadVoice : BaseResponse
    {
        public static string ApiName = "setup/voice/result";

        [JsonField]
        public string path
        {
            get;
            private set;
        }
    }

    public class ResInheritingComp : BaseResponse
    {
        public static string ApiName = "inheriting/comp";
    }
    public class ResInspection : BaseResponse
    {
        public static string ApiName = "inspection";

        /// <summary>
        /// review is a flag sent with the optional url; their meaning is not set here.
        /// </summary>
        [JsonField]
        public bool review
        {
            get;
            private set;
        }

        [JsonField]
        public string url
        {
            get;
            private set;
        }
    }
    
    public class ResLegendBattlePreparation : BaseResponse
    {
        public static string ApiName = "legend/battle/preparation";

        [JsonField]
        public UserStatusForPointChange userStatus
        {
            get;
            private set;
        }

        [JsonField]
        public LegendBoss legendBoss
        {
            get;
            private set;
        }
    }

    public class LegendBoss
    {
        [JsonField]
        public long legendId
        {
            get;
            private set;
        }

        [JsonField]
        public long bossId
        {
            get;
            private set;
        }

        [JsonField]
        public string partyName
        {
            get;
            private set;
        }

        [JsonField]
        public long partyType
        {
            get;
            private set;
        }

        [JsonField]
        public long level
        {
            get;
            private set;
        }

        [JsonField]
        public long win
        {
            get;
            private set;
        }

        [JsonField]
        public long hp
        {
            get;
            private set;
        }

        [JsonField]
        public string bgImageName
        {
            get;
            private set;
        }

        [JsonField]
        public string bgmSoundName
        {
            get;
            private set;
        }
    }

    public class ResLegendBattleResult : BaseResponse, IResBattleResult
    {
        public static string ApiName = "legend/battle/result";

        [JsonField]
        public BossStatusForLegendBattleResult bossStatus
        {
            get;
            private set;
        }

        [JsonField]
        public Battle battle
        {
            get;
            private set;
        }

        /// <summary>
        /// Exposes the JSON battle field as a BattleBase to meet IResBattleResult.
        /// </summary>
        public BattleBase Battle { get { return this.battle; } }

        /// <summary>
        /// Looks up the party master on every call and throws if bossStatus is null or no row
        /// matches.
        /// </summary>
        public string EnemyName() { return LegendBossPartyMaster.GetByPK(new long[1] { this.bossStatus.legendBossPartyId }).PartyName; }
    }

    public class BossStatusForLegendBattleResult
    {
        [JsonField]
        public long legendBossPartyId
        {
            get;
            private set;
        }
    }
    
    public class ResLegendStageMain : BaseResponse
    {
        public static string ApiName = "legend/main";

        [JsonField]
        public UserLegend[] userLegendList
        {
            get;
            private set;
        }
    }
    
    public class UserLegend
    {
        /// <summary>
        /// Master lookups are cached lazily; a null result is not cached, so a miss is looked up
        /// again on each access.
        /// </summary>
        private LegendMaster master;
        private LegendBossPartyMaster bossPartyMaster;
        private LegendBossMaster bossMaster;

        [JsonField]
        public long legendId
        {
            get;
            private set;
        }

        [JsonField]
        public bool scenarioFlg
        {
            get;
            private set;
        }

        [JsonField]
        public long level
        {
            get;
            private set;
        }

        [JsonField]
        public long win
        {
            get;
            private set;
        }

        [JsonField]
        public long needWins
        {
            get;
            private set;
        }

        [JsonField]
        public string nextReward
        {
            get;
            private set;
        }

        public LegendMaster Master
        {
            get
            {
                if (this.master == null)
                    this.master = LegendMaster.GetByPK(new long[1] { this.legendId });
                return this.master;
            }
        }

        public LegendBossPartyMaster BossPartyMaster
        {
            get
            {
                if (this.bossPartyMaster == null)
                {
                    // Prefers the party for the exact legend and level; if there is none, falls
                    // back to any party of the legend.
                    this.bossPartyMaster = MasterBase<LegendBossPartyMaster>.Find(m => m.LegendId == this.legendId && m.Level == this.level);
                    if (this.bossPartyMaster == null)
                        this.bossPartyMaster = MasterBase<LegendBossPartyMaster>.Find(m => m.LegendId == this.legendId);
                }
                return this.bossPartyMaster;
            }
        }

        public LegendBossMaster BossMaster
        {
            get
            {
                // Depends on BossPartyMaster; throws if no party was found even after the
                // fallback.
                if (this.bossMaster == null)
                    this.bossMaster = MasterBase<LegendBossMaster>.Find(m => m.LegendBossPartyId == this.BossPartyMaster.LegendBossPartyId);
                return this.bossMaster;
            }
        }
    }
    
    public class ResLiveStageGuest : BaseResponse
    {
        public static string ApiName = "live/guest";

        [JsonField]
        public string message
        {
            get;
            private set;
        }

        [JsonField]
        public Guest[] guestList
        {
            get;
            private set;
        }
    }

    public class Guest
    {
        [JsonField]
        public long userId
        {
            get;
            private set;
        }

        [JsonField]
        public string userName
        {
            get;
            private set;
        }

        [JsonField]
        public string comment
        {
            get;
            private set;
        }

        [JsonField]
        public long level
        {
            get;
            private set;
        }

        [JsonField]
        public long guestType
        {
            get;
            private set;
        }

        [JsonField]
        public long friendPoint
        {
            get;
            private set;
        }

        [JsonField]
        public GroupLeader[] groupLeaderList
        {
            get;
            private set;
        }

        /// <summary>
        /// Any guestType above zero counts as a friend; zero or below does not.
        /// </summary>
        public bool IsFriend { get { return this.guestType > 0L; } }
    }

    public class GroupLeader : ILiveStageIcon, ILiveStageLeader
    {
        [JsonField]
        public long leaderType
        {
            get;
            private set;
        }

        [JsonField]
        public long cardId
        {
            get;
            private set;
        }

        [JsonField]
        public long faceId
        {
            get;
            private set;
        }

        [JsonField]
        public long atk
        {
            get;
            private set;
        }

        [JsonField]
        public long hp
        {
            get;
            private set;
        }

        [JsonField]
        public long type
        {
            get;
            private set;
        }

        [JsonField]
        public long liveLeaderSkillValue
        {
            get;
            private set;
        }

        [JsonField]
        public string liveLeaderSkillName
        {
            get;
            private set;
        }

        [JsonField]
        public string liveLeaderSkillDescription
        {
            get;
            private set;
        }

        /// <summary>
        /// Casts the raw number to the enum without a range check; unknown values keep their
        /// number.
        /// </summary>
        public LiveCardType CardType { get { return (LiveCardType)this.type; } }
    }

    public class ResLiveStageMain : BaseResponse
    {
        public static string ApiName = "live/main";

        [JsonField]
        public string message
        {
            get;
            private set;
        }

        [JsonField]
        public Chart[] chartList
        {
            get;
            private set;
        }

        [JsonField]
        public UserStatusForPointChange userStatus
        {
            get;
            private set;
        }

        [JsonField]
        public EventInfo eventInfo
        {
            get;
            private set;
        }
    }

}
