/*
 * Server data for events and charts is mapped from JSON into read-only properties. Chart adds
 * derived values on top: it is selectable once the player's level reaches openLevel, and it counts
 * as new while selectable with every achievement high value at zero. It also builds background and
 * jacket file names from musicId, and it resolves its BGM name once by loading a level data file,
 * then caches it.
 */
using Donuts;
using Donuts.Datas;
using System.Linq;

namespace NetworkModel {
  public class EventInfo {
    [JsonField]
    public long eventType { get; private set; }
    [JsonField]
    public long eventStartTime { get; private set; }
    [JsonField]
    public long eventEndTime { get; private set; }
    [JsonField]
    public string eventItemName { get; private set; }
    [JsonField]
    public long userEventItemNum { get; private set; }
    [JsonField]
    public string message { get; private set; }
  }

	public class Chart {
		[JsonField]
		public long musicId { get; private set; }
		[JsonField]
		public long difficulty { get; private set; }
		[JsonField]
		public string chartName { get; private set; }
		[JsonField]
		public long difficultyStar { get; private set; }
		[JsonField]
		public long type { get; private set; }
		[JsonField]
		public long resourceType { get; private set; }
		[JsonField]
		public long resourceNum { get; private set; }
		[JsonField]
		public long category { get; private set; }
		[JsonField]
		public long categorySub1 { get; private set; }
		[JsonField]
		public long categorySub2 { get; private set; }
		[JsonField]
		public long openLevel { get; private set; }
		[JsonField]
		public UserAchieve[] userAchieveList { get; private set; }
		[JsonField]
		public AchieveReward[] achieveRewardList { get; private set; }

		/// <summary>
		/// Reads the Player singleton's current level on every access. Raising openLevel therefore
		/// hides the chart until the player catches up.
		/// </summary>
		public bool IsSelectable { get { return Player.Instance.UserStatus.level >= openLevel; } }
		/// <summary>
		/// All() is true for an empty list, so a selectable chart with no achievement entries also
		/// counts as new.
		/// </summary>
		public bool IsNew { get { return IsSelectable && userAchieveList.All(a => a.highValue == 0); } }

		public ChartType Type { get { return (ChartType)type; } }

		public string GetBGName() {
			// D4 pads musicId to four digits, so 7 gives "bg0_music_0007.jpg".
			return string.Format("bg0_music_{0:D4}.jpg", musicId);
		}
		public string GetJacketName() {
			return string.Format("music_{0:D4}_01_l.jpg", musicId);
		}

		/// <summary>
		/// Stays null until the first PlayBGM load finishes. Later calls then skip the load.
		/// </summary>
		public string BgmName { get; private set; }
		/// <summary>
		/// The first call loads level data asynchronously and plays nothing. Its callback caches
		/// the song name and calls PlayBGM again, and that second pass takes the direct play
		/// branch.
		/// </summary>
		public void PlayBGM() {
			if (BgmName != null)
				SoundManager.Instance.PlayBGM (BgmName, true);
			else
				ResourceManager.Instance.LoadJson<LevelData.Loader>("M" + musicId.ToString("00") + ".cs", lm => {
					// difficulty is used 1-based, so difficulty 1 reads entry 0. The file name
					// pads musicId to two digits: 7 gives "M07.cs", while 123 stays "M123.cs".
					BgmName = lm._datalist[difficulty - 1]._song_resource;
					PlayBGM();
				});
		}
	}

	public class AchieveReward {
		[JsonField]
		public long achieveType { get; private set; }
		[JsonField]
		public RankReward[] rankRewardList { get; private set; }
	}

	public class RankReward {
		[JsonField]
		public long rank { get; private set; }
		[JsonField]
		public long border { get; private set; }
		[JsonField]
		public long rewardType { get; private set; }
		[JsonField]
		public long rewardNum { get; private set; }
	}

	public class UserAchieve {
		[JsonField]
		public long achieveType { get; private set; }
		[JsonField]
		public long highValue { get; private set; }
		[JsonField]
		public long highRank { get; private set; }
	}
}
