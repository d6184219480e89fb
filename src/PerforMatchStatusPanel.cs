/*
 * Fills the status panel of the top screen. This covers the header (team rank sprite, team point,
 * personal ranking, total event point), the personal record (wins, losses, win streak, and attack
 * and HP of the first event unit) and the next-reward box. Sprites and textures are loaded through
 * queued task steps and assigned in callbacks, while the text widgets are set straight away.
 */
using System;
using UnityEngine;
using NetworkModel;
using UnityEngine.UI;


/// <summary>
/// パフォーマッチTopステータスパネル
/// </summary>
public class PerforMatchStatusPanel : PerforMatchTopBase
{
    /// <summary>
    /// The server's matchResultType is cast to this enum, so the numeric order None=0, Win=1,
    /// Lose=2 must match the server values.
    /// </summary>
    public enum Result
    {
        None,
        Win,
        Lose
    }

    /// <summary>
    /// Each of these widths is subtracted from an ImageString's Width before its text is set.
    /// Because they are subtracted rather than assigned, calling Initialize again narrows the
    /// widgets further.
    /// </summary>
    private const int TeamPointWidth = 7;
    private const int TotalPointWidth = 2;
    private const int UnitStatusWidth = 2;
    private const int RewardPointWidth = 3;

    [Header("ヘッダー")]
    [SerializeField]
    private Image rankImg;
    [SerializeField]
    private ImageString headerTeamPoint;
    [SerializeField]
    private ImageString headerPersonalRank;
    [SerializeField]
    private ImageString headerToalPoint;


    [Header("個人ステータス")]
    [SerializeField, Space(5)]
    private ImageString personalWin;
    [SerializeField]
    private ImageString personalLose;
    [SerializeField]
    private ImageString personalAtk;
    [SerializeField]
    private ImageString personalHp;
    [SerializeField]
    private ImageString straightWinCount;

    private Result result;


    [Header("報酬パネル")]
    [SerializeField, Space(5)]
    private RawImage rewardImage;
    [SerializeField]
    private Text rewardText;
    [SerializeField]
    private ImageString rewardPoint;
	[SerializeField]
	private RawImage word;

    public override void Initialize(TaskQueue task, ResTeamBattleMain res)
    {
        var data = res.teamBattleTop.teamBattleTeamStatus;
        
        // "D2" pads the rank to two digits, so rank 3 loads
        // "PerforMatch/top/teamBattle_2_rank_03". The sprite is assigned only when the queued load
        // completes.
        task.EnqueueLoadFromResources<Sprite>("PerforMatch/top/teamBattle_2_rank_" + data.rank.ToString("D2"), s =>
        {
            rankImg.sprite = s;
        });

        headerTeamPoint.Width -= TeamPointWidth;
        headerTeamPoint.SetText(data.teamPoint);
        headerPersonalRank.SetText(res.teamBattleUserStatus.numEventRanking);
        headerToalPoint.Initialize(ImageString.Type.PvpTopReward);
        headerToalPoint.Width -= TotalPointWidth;
        headerToalPoint.SetText(res.teamBattleUserStatus.numEventPoint);

        var matchResults = res.teamBattleUserStatus.matchResultInfo;

        personalAtk.Initialize(ImageString.Type.MyPageLevel);
        personalHp.Initialize(ImageString.Type.MyPageLevel);

        // Entries whose type is not Win or Lose change nothing. If no entry exists for a result,
        // that widget keeps whatever it showed before.
        foreach (var status in matchResults)
        {
            switch ((Result)(int)status.matchResultType)
            {
                case Result.Win: personalWin.SetText(status.matchResultNum); break;
                case Result.Lose: personalLose.SetText(status.matchResultNum); break;
                case Result.None: break;
            }
        }

        // A streak of zero or less hides the parent object of the count, which removes the whole
        // streak display and not just the number.
        if (res.teamBattleUserStatus.straightWins > 0)
        {
            straightWinCount.SetText(res.teamBattleUserStatus.straightWins);
        }
        else
        {
            straightWinCount.transform.parent.gameObject.SetActive(false);
        }

        // Takes the first unit of the player's event unit list, so that list must not be empty
        // when this runs.
        var user = Player.Instance.UserEventUnitList[0];

        personalAtk.Width -= UnitStatusWidth;
        personalHp.Width -= UnitStatusWidth;

        personalAtk.SetText(user.GetTotalAtk());
        personalHp.SetText(user.GetTotalHP());

		// This texture is queued whether or not a next reward exists.
		task.EnqueueLoadTexture("pvp_live_1_mark_nextreward.png", (t) =>
		{
			word.texture = t;
		});


        var nextReward = res.teamBattleUserStatus.nextRewardList;
        // With no next reward, the image, the point and the text are hidden rather than left
        // blank.
        if (nextReward != null)
        {
            var type = (RewardType)nextReward.rewardType;

            var file = type.GetIconFileName(nextReward.rewardID);
            var rewardName = type.GetName(nextReward.rewardID);

            task.EnqueueLoadTexture(file, t => { rewardImage.texture = t; });

            // For example, a reward named with a count of 10 is shown as "name × 10".
            rewardText.text = rewardName + " × " + nextReward.rewardNum;

            rewardPoint.Width -= RewardPointWidth;
            rewardPoint.Initialize(ImageString.Type.PvpTopReward);
            // Shows the points still needed to reach the reward border. For example, a border of
            // 5000 with 3200 points held shows 1800.
            rewardPoint.SetText(nextReward.border - res.teamBattleUserStatus.numEventPoint);
        }
        else
        {
            rewardImage.gameObject.SetActive(false);
            rewardPoint.gameObject.SetActive(false);
            rewardText.gameObject.SetActive(false);
        }
    }
}
