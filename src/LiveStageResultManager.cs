/*
 * Drives the result screen after a live. It reads the chart, unit and guest from the session, and
 * the score and server result from the load parameter. It applies rewards to player data, then
 * moves Score, Reward, Intimate, End on each tap. Each part calls showNext when its animation
 * ends, which shows the blinking tap prompt. In the tutorial, an ADV scene plays first. OnTapNext
 * hides the prompt, swaps parts and advances the phase. At the last tap, the guest decides the
 * next scene: none goes to PvpTop, a friend to SongSelect, anyone else to a friend-request popup.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Built by the live scene: the unit members supply reward icons, along with the score manager and
/// the server result.
/// </summary>
public class LiveStageResultLoadParameter : ISceneLoadParameter
{
    public LiveStageResultLoadParameter(NetworkModel.UnitMember[] unitMemberList, ScoreManager score, NetworkModel.ResLiveStageResult result)
    {
        UnitMemberList = unitMemberList;
        ScoreManager = score;
        Result = result;
    }

    public NetworkModel.UnitMember[] UnitMemberList { get; private set; }

    public ScoreManager ScoreManager { get; private set; }

    public NetworkModel.ResLiveStageResult Result { get; private set; }
}

public class LiveStageResultManager : LiveStageSubSceneBase
{
    [SerializeField]
    private LiveStageResultCommon common;

    [SerializeField]
    private LiveStageResultScore score;

    [SerializeField]
    private LiveStageResultReward reward;

    [SerializeField]
    private LiveStageResultIntimate intimate;

    [SerializeField]
    private AdditiveBlinkerBase tapToNext;

    /// <summary>
    /// The integer value is also passed to PlayADV as the tutorial scene id.
    /// </summary>
    public enum Phase
    {
        Score = 1,
        Reward = 2,
        Intimate = 3,
        End = 4
    }

    Phase phase = Phase.Score;

    Data data;

    /// <summary>
    /// Gathered once in Start and shared by every result part.
    /// </summary>
    public class Data
    {
        public Data(LiveStageResultManager self)
        {
            Task = self.initTask;
            Chart = Player.Instance.GetSession<NetworkModel.Chart>(SessionKey.LiveStageChart, null, true);
            Unit = Player.Instance.GetSession<NetworkModel.UserUnit>(SessionKey.LiveStageUnit);
            Guest = Player.Instance.GetSession<NetworkModel.Guest>(SessionKey.LiveStageGuest, null, true);

            // The scene must be loaded with a LiveStageResultLoadParameter for this cast and the
            // reads after it.
            var p = (LiveStageResultLoadParameter)SceneManager.Instance.LoadParameter;
            ScoreManager = p.ScoreManager;
            Result = p.Result;
            // Each reward takes as its icon the unit member with the same userCardId; First throws
            // if none matches.
            Result.cardRewardList.ForEach(r =>
            {
                r.Icon = p.UnitMemberList.First(m => m.userCardId == r.userCardId);
            });
            Leader = Unit.GetLeader().UserCard;
            // The hi score comes from the first achieve entry's highValue, truncated to int.
            HiScore = (int)Chart.userAchieveList[0].highValue;
        }

        public TaskQueue Task { get; private set; }
        public NetworkModel.Chart Chart { get; private set; }
        public NetworkModel.UserUnit Unit { get; private set; }
        public NetworkModel.Guest Guest { get; private set; }
        public ScoreManager ScoreManager { get; private set; }
        public NetworkModel.ResLiveStageResult Result { get; private set; }
        public NetworkModel.UserCard Leader { get; private set; }
        public int HiScore { get; private set; }
    }

    private void Start()
    {
        // data must exist before updateReward and the parts' Initialize calls, which all read it.
        data = new Data(this);
        updateReward();
        common.Initialize(data);
        score.Initialize(data, showNext);
        reward.Initialize(data, showNext);
        intimate.Initialize(data, showNext);
        startTask(() =>
        {
            common.Show();
            score.Show();
        });
    }

    private void updateReward()
    {
        var res = data.Result;

        // Copies the server's user status onto the local player.
        Copier.CopyProperty(res.userStatus, Player.Instance.UserStatus);

        var userCards = Player.Instance.UserCardList;

        res.cardRewardList.ForEach(r =>
        {
            var uci = r.userCardId;
            // Rewards with userCardId 0 have no owned card to update.
            if (uci == 0) return;

            var card = userCards.First(c => c.userCardId == uci);
            card.UpdateFromLiveStage(r);
        });
        
        // Newly obtained cards are added to the player's list.
        if (res.userCardList.Length > 0)
        {
            Player.Instance.AddCards(res.userCardList);
        }
    }

    /// <summary>
    /// Completion callback given to each part.
    /// </summary>
    private void showNext()
    {
        if (TutorialManager.Instance.InTutorial)
        {
            TutorialManager.Instance.PlayADV((int)phase, () =>
            {
                tapToNext.transform.parent.gameObject.SetActive(true);
                tapToNext.SetBlink(0.5f, 1);
            });
        }
        else
        {
            tapToNext.transform.parent.gameObject.SetActive(true);
            tapToNext.SetBlink(0.5f, 1);
        }
    }

    public void OnTapNext()
    {
        tapToNext.transform.parent.gameObject.SetActive(false);
        tapToNext.StopBlink();

        // Each tap advances one phase; once the phase is End, a tap only hides the prompt and
        // plays the sound.
        switch (phase)
        {
            case Phase.Score:
                score.Hide();
                reward.Show();
                phase = Phase.Reward;
                break;
            case Phase.Reward:
                common.Hide();
                reward.Hide();
                intimate.Show();
                phase = Phase.Intimate;
                break;
            case Phase.Intimate:
                // A null guest sends the player to PvpTop.
                if (data.Guest == null)
                {
                    SceneManager.Instance.LoadSubScene(SubScene.PvpTop);
                }
                else if(data.Guest.IsFriend)
                {
                    SceneManager.Instance.LoadSubScene(SubScene.SongSelect);
                }
                else
                {
                    BasePopUp<FriendRequestPopup>.CreateInstance(popup =>
                    {
                        popup.SetData(data.Guest);
                        popup.OnClose += () =>
                        {
                            // The tutorial sends a tracking event and goes to SongSelect;
                            // otherwise the next scene is OmikujiDraw.
                            var next = TutorialManager.Instance.InTutorial? SubScene.SongSelect : SubScene.OmikujiDraw;
                            if (TutorialManager.Instance.InTutorial)
                            {
                                PartyTrackEventSender.SendEvent(PartyTrackEventSender.TrackingEvent.TutorialLiveStageClear);
                            }
                            SceneManager.Instance.LoadSubScene(next);
                        };
                        popup.Show();
                        showNext();
                    }, PopUpAlphaType.Light);
                }
                phase = Phase.End;
                break;
            default:
                break;
        }

        SoundManager.Instance.PlaySE(SE.ButtonTap);
    }
}
