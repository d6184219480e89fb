/*
 * Team battle top page data: the player's team status, a log of attacks, and a team ranking array.
 * Each attack log entry resolves its card master lazily from readerFaceId, then derives its face
 * image id and card type from that master, so both depend on the lookup returning a match. All
 * JSON members have private setters.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	// プレイヤー団体戦トップ情報
	public class TeamBattleTop
	{
		// プレイヤー団体戦状況
		[JsonField]
		public TeamBattleTeamStatus teamBattleTeamStatus { get; private set; }

		// 攻撃履歴
		[JsonField]
		public TeamBattleAttackLog[] teamBattleAttackLogList{ get; private set; }

		/// <summary>
		/// Team ranking entries, each with rank, numeric team and point.
		/// </summary>
		[JsonField]
		public TeamBattleRanking[] teamBattleRankingList{ get; private set; }
	}

	public class TeamBattleRanking
	{
		// 順位
		[JsonField]
		public long rank { get; private set; }

		// 団体
		[JsonField]
		public long team { get; private set; }

		// ポイント
		[JsonField]
		public long point { get; private set; }
	}

	/// <summary>
	/// Attack log entry that serves the ILiveStageIcon members faceId and CardType through its card
	/// master.
	/// </summary>
	public class TeamBattleAttackLog : ILiveStageIcon
	{
		[JsonField]
		public string userName { get; private set; }
		
		[JsonField]
		public long level { get; private set; }
		
		[JsonField]
		public long team { get; private set; }
		
		[JsonField]
		public long readerFaceId { get; private set; }
		
		[JsonField]
		public long getTeamPoint { get; private set; }
		
		[JsonField]
		public long attackPoint { get; private set; }
		
		[JsonField]
		public long rivalTeam { get; private set; }
		
		/// <summary>
		/// Cache for the master looked up from readerFaceId; empty until Master is first read.
		/// </summary>
		CardMaster master;
		/// <summary>
		/// Looks up CardMaster.GetByPK(readerFaceId) on first access and caches it; if the lookup
		/// gives null, it runs again on the next access.
		/// </summary>
		public CardMaster Master {
			get {
				if (master == null) {
					master = CardMaster.GetByPK (readerFaceId);
				}
				return master;
			}
		}
		/// <summary>
		/// Face image id taken from the card master, not readerFaceId itself; throws if Master is
		/// null.
		/// </summary>
		public long faceId {
			get {
				return Master.FacialImageId;
			}
		}
		/// <summary>
		/// Card type reached through the master's CardTypeMaster; needs both to be non-null.
		/// </summary>
		public LiveCardType CardType {
			get {
				return Master.CardTypeMaster.LiveCardType;
			}
		}
	}
}
