/*
 * Fills the battle result score panel with the leader's standing illustration, both teams' name
 * sprites, the win or lose mark, and the numeric image strings from the result response. Rival and
 * common battle data are read from the Player session, so those entries must already be stored
 * there. On a loss the straight-wins group is hidden. When the result mark tween finishes, the
 * matching win or lose sound plays. Show starts only those serialized tweens whose own objects are
 * active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Donuts;
using Donuts.Common;

public class PerforMatchBattleResultScore : MonoBehaviour
{
    [SerializeField]
    private RawImage chara = null;  //立ち絵
    [SerializeField]
    private FrameTween resultMarkTween;

    [SerializeField]
    private FrameTween[] animations;
    [SerializeField]
    private RawImage panel; //オレンジパネル
    [SerializeField]
    private PvpResultMark result;

    [SerializeField]
    private Image myTeam;   //自チーム
    [SerializeField]
    private Image enemyTeam;    //対戦相手チーム
    [SerializeField]
    private Image ResultMark;   //勝敗のマーク
    [SerializeField]
    private ImageString getTeamPoint;  //獲得チームポイント
    [SerializeField]
    private ImageString attackTeamPoint;    //減算チームポイント
    [SerializeField]
    private ImageString getEventPoint;  //獲得人参ポイント
    [SerializeField]
    private ImageString numEventPoint;  //通算人参ポイント
    [SerializeField]
    private ImageString eventRanking;   //個人順位
    [SerializeField]
    private ImageString straightWings;  //連勝
    [SerializeField]
    private ImageString getExp;
    [SerializeField]
    private ImageString getMoney;

    /// <summary>
    /// 戦績のスコア結果
    /// </summary>
    public enum ResultType : int{
        None = 0,   //無し
        Win,    //勝ち
        Lose,   //負け
    }

    public void Initialize(TaskQueue task, NetworkModel.ResTeamBattleResult res, Action onFinish)
    {
        var ev = res.teamBattleEventResult;
        var rival = SingletonBase<Player>.Instance.GetSession<NetworkModel.ResTeamBattlePreparation>(SessionKey.PerforMatchRival);
        var battle = SingletonBase<Player>.Instance.GetSession<NetworkModel.ResTeamBattleMain>(SessionKey.PerforMatchCommonData);
        // The leader comes from the first event unit in the list.
        var user = SingletonBase<Player>.Instance.UserEventUnitList[0].GetLeader();
        var leaderCard = user.UserCard.Master.FacialImageId;   //リーダー
        task.EnqueueLoadTexture(CardMaster.GetStandUpIllustFileName(leaderCard), (tex) =>
        {
            chara.texture = tex;
        });

        //画像文字
        getTeamPoint.Width -= 6;
        attackTeamPoint.Width -= 6;
        eventRanking.Width -= 4;
        getEventPoint.Initialize(ImageString.Type.LiveStageUnit);
        foreach (var imgStr in new[] { numEventPoint, getExp, getMoney })
        {
            imgStr.Initialize(ImageString.Type.LiveStageScoreBlue);
        }

        getTeamPoint.SetText("+" + ev.getTeamPoint);
        attackTeamPoint.SetText("-" + ev.attackTeamPoint);
        // Each value goes to the image string at the same position in the array below, so reorder
        // both arrays together.
        var numbers = new[] { ev.getUserEventPoint, ev.userEventPoint, ev.eventRanking, ev.straightWins, res.getExp, res.getMoney };

        int num = 0;
        foreach (var imgStr in new[] { getEventPoint, numEventPoint, eventRanking, straightWings, getExp, getMoney })
        {
            imgStr.SetText(numbers[num]);
            num++;
        }


        var myTeamNum = battle.teamBattleUserStatus.team;
        var enemyTeamNum = rival.teamBattleRivalStatus.team;
        // The team number is zero-padded to two digits, so team 3 loads "..._teamName_03".
        task.EnqueueLoadFromResources<Sprite>("PerforMatch/battle_result/teamBattle_6_teamName_" + myTeamNum.ToString("D2"), (tex) =>
                myTeam.sprite = tex);
        task.EnqueueLoadFromResources<Sprite>("PerforMatch/battle_result/teamBattle_6_teamName_" + enemyTeamNum.ToString("D2"), (tex) =>
                enemyTeam.sprite = tex);

        //勝敗
        var result = (PerforMatchBattleResultScore.ResultType)ev.matchResultType;
        // Any value other than Win, None included, loads the "lose" mark.
        var type = result == ResultType.Win ? "win" : "lose";
        task.EnqueueLoadFromResources<Sprite>("PerforMatch/battle_result/teamBattle_6_" + type, (tex) =>
        {
            ResultMark.sprite = tex;
            ResultMark.SetNativeSize();
        });

        //敗北したとき
        if (result == ResultType.Lose)
        {
            // Hides the parent so the whole straight-wins group disappears. A None result leaves
            // it visible.
            straightWings.transform.parent.gameObject.SetActive(false);
        }
        resultMarkTween.OnShowFinish.AddListener(() =>
        {
            // None plays the lose sound as well.
            var se = result == ResultType.Win ? SE.BattleWin : SE.BattleLose;
            SoundManager.Instance.PlaySE(se);
        });

    }

    public void Show()
    {
        //トゥイーン開始
        animations.ForEach((t) =>
        {
            // activeSelf checks only the tween's own object, not its parents.
            if (t.gameObject.activeSelf)
            {
                t.StartTween();
            }
        });
    }
}
