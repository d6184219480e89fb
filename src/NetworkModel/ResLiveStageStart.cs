/*
 * Live start response: play id, chart choice, score borders, groups and unit members. UnitMember
 * turns its raw longs into enums and looks up its character id from CardMaster on first read.
 * LoadLiveStageTextures queues face and base texture loads on a TaskQueue, and their callbacks
 * fill FaceTexture and BaseTexture once the queue runs them.
 */
using Donuts;
using Donuts.Network;
using Donuts.Datas;
using UnityEngine;

namespace NetworkModel
{
	public class ResLiveStageStart : BaseResponse
	{
		public static string ApiName =  "live/start";

		[JsonField]
		public long playId { get; private set; }
		[JsonField]
		public long musicId { get; private set; }
		[JsonField]
		public long difficulty { get; private set; }
		[JsonField]
		public long chartType { get; private set; }
		[JsonField]
		public ScoreBorder[] scoreBorderList { get; private set; }
		[JsonField]
		public long unitTotalTension { get; private set; }
        [JsonField]
        public long eventId { get; private set; }
        [JsonField]
        public long eventNoteRate { get; private set; }

        [JsonField]
		public Group[] groupList { get; private set; }
		[JsonField]
		public UnitMember[] unitMemberList { get; private set; }
	}

	public class UnitMember : ILiveStageIcon {
		[JsonField]
		public long memberNumber { get; private set; }
		[JsonField]
		public long userCardId { get; private set; }
		[JsonField]
		public long cardId { get; private set; }
		[JsonField]
		public long faceId { get; private set; }
		[JsonField]
		public long intimate { get; private set; }
		[JsonField]
		public long cardType { get; private set; }
		[JsonField]
		public long liveLeaderSkillValue { get; private set; }
		[JsonField]
		public long liveSkillRate { get; private set; }
		[JsonField]
		public long liveSkillKind { get; private set; }
		[JsonField]
		public long liveSkillValue { get; private set; }

		/// <summary>
		/// Plain casts, so an out-of-range number still casts without error to an unnamed enum
		/// value.
		/// </summary>
		public LiveCardType CardType { get { return (LiveCardType)cardType; } }
		public SkillType SkillType { get { return (SkillType)liveSkillKind; } }
		/// <summary>
		/// Both textures stay null until the queued loads run their callbacks.
		/// </summary>
		public Texture2D FaceTexture { get; private set; }
		public Texture2D BaseTexture { get; private set; }

		/// <summary>
		/// -1 marks "not looked up yet". A missing master stores 0, so the lookup is not repeated.
		/// </summary>
		int charaId = -1;
		public int CharaId {
			get {
				if(charaId == -1) {
					var master = CardMaster.GetByPK (cardId);
					charaId = (master != null) ? master.CharacterId : 0;
				}
				return charaId;
			}
		}

		public void LoadLiveStageTextures(TaskQueue task) {
			// Pads faceId to five digits, so 123 gives "inis_card_Face_00123.png".
			var faceName = "inis_card_Face_" + faceId.ToString ("00000") + ".png";
			task.EnqueueLoadTexture (faceName, tex => FaceTexture = tex);

			// cardType 0 gives "inis_card_Base_00.png", and cardType 3 gives
			// "inis_card_Base_03_01.png".
			var baseName = "inis_card_Base_0" + ((cardType != 0) ? (cardType + "_01.png") : "0.png");
			task.EnqueueLoadTexture (baseName, tex => BaseTexture = tex);
		}
	}

	public class Group
	{
		[JsonField]
		public long groupNumber { get; private set; }
		[JsonField]
		public long normalTimeValue { get; private set; }
		[JsonField]
		public long sistersTimeValue { get; private set; }
		[JsonField]
		public long leaderCardId { get; private set; }
		[JsonField]
		public long leaderEffectType { get; private set; }
		[JsonField]
		public long leaderSkillValue { get; private set; }
	}

	public class ScoreBorder
	{
		[JsonField]
		public long borderType { get; private set; }
		[JsonField]
		public long border { get; private set; }
	}
}
