/*
 * Runs the battle result sub-scene. It shows the score and event-point rewards, then each tap
 * steps through optional straight-win rewards and a bonus-time animation before returning to the
 * team battle top scene. Every panel gets the same onFinish callback, which brings back the
 * blinking tap prompt when that panel's animation ends. The phase field records which step the
 * next tap leaves.
 */
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

public class PerforMatchBattleResultManager : PerforMatchSubSceneBase
{
    [SerializeField]
    private PerforMatchBattleResultScore score;

    [SerializeField]
    private PerforMatchBattleResultRewardEp rewardEventPoint;

    [SerializeField]
    private PerforMatchBattleResultRewardSw rewardStraightWins;

    [SerializeField]
    private PerforMatchBattleResultPointUpTime pointUpTime;

    [SerializeField]
    private AdditiveBlinkerBase tapToNext;

    [SerializeField]
    private FrameTween tapToNextTween;

    private PerforMatchBattleResultLoadParameters param;

    [SerializeField]
    private SsSprite point_up_animation;

    public enum Phase
    {
        Score = 1,//start

        Reward,

        PointUpTime,
    }

    private Phase phase = Phase.Score;

    void Start ()
    {
        setupUnitTypeIcon();

        param = SceneManager.Instance.LoadParameter as PerforMatchBattleResultLoadParameters;

        //result end call
        //show
        System.Action onFinish = () => { tapToNext.transform.parent.gameObject.SetActive(true); tapToNext.SetBlink(0.5f, 1f); };

        // Input stays blocked from scene start until the tap prompt's show tween finishes.
        InputBlocker.Instance.Block();
        tapToNextTween.OnShowFinish.AddListener(() => { InputBlocker.Instance.Release(); });

        score.Initialize(initTask, param.ResTeamBattleResult, onFinish);
        rewardEventPoint.Initialize(initTask, param.ResTeamBattleResult, onFinish);
        rewardStraightWins.Initialize(initTask, param.ResTeamBattleResult, onFinish);
        pointUpTime.Initialize(onFinish);

        var battleResult = param.ResTeamBattleResult;
        // Copies the server's updated user status onto the local player before anything is shown.
        Copier.CopyProperty(battleResult.userStatus, Player.Instance.UserStatus);

        startTask(() =>
        {
            score.Show();
            rewardEventPoint.Show();
            tapToNextTween.StartTween();
            SoundManager.Instance.PlayBGM(BgmID.MyPage);
        });
    }

    public void OnTapNext()
    {
        // The prompt is hidden on every tap and comes back only through onFinish or just before
        // leaving for the top scene.
        tapToNext.transform.parent.gameObject.SetActive(false);
        tapToNext.StopBlink();

        switch (phase)
        {
            case Phase.Score:
                // A non-null straight-win list swaps the event-point panel for the straight-win
                // panel. Otherwise bonus time plays the point-up animation, and with neither the
                // scene goes straight to the top scene.
                if (param.ResTeamBattleResult.rewardEventStraightWinsList != null)
                {
                    rewardEventPoint.Hide();
                    rewardStraightWins.Show();

                    InputBlocker.Instance.Block();

                    phase = Phase.Reward;
                }
                else if (param.ResTeamBattleResult.teamBattleEventResult.isBonusTime)
                {
                    pointUpTime.Show();
                    phase = Phase.PointUpTime;
                }
                else
                {
                    tapToNext.transform.parent.gameObject.SetActive(true);
                    SceneManager.Instance.LoadSubScene(SubScene.PerforMatchTop);
                }

                break;

            case Phase.Reward:
                // From the reward step only the bonus-time check remains; the point-up step always
                // ends at the top scene.
                if (param.ResTeamBattleResult.teamBattleEventResult.isBonusTime)
                {
                    pointUpTime.Show();
                    phase = Phase.PointUpTime;
                }
                else
                {
                    tapToNext.transform.parent.gameObject.SetActive(true);
                    SceneManager.Instance.LoadSubScene(SubScene.PerforMatchTop);
                }
                break;
            case Phase.PointUpTime:
                tapToNext.transform.parent.gameObject.SetActive(true);
                SceneManager.Instance.LoadSubScene(SubScene.PerforMatchTop);
                break;
        }
        SoundManager.Instance.PlaySE(SE.ButtonTap);
    }
}
