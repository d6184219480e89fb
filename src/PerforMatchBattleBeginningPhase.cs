/*
 * Plays the title animation for the current round. Initialize reads the round number from the
 * manager. Play picks the matching sprite, wires frame 60 to onNext and wires the animation's end
 * to onFinish.
 */
using System.Collections.Generic;
using UnityEngine;

public class PerforMatchBattleBeginningPhase : PerforMatchBattlePhase
{
    [SerializeField]
    private List<SsSprite> ssTitles = null;

    int nowRound;

    enum EventFrame
    {
        NextPhase = 60,    //次のフェイズへ行く
    }

    public override void Initialize(TaskQueue queue)
    {
        nowRound = (int)manager.TeamBattleFight.nowRound;
    }

    public override void Play()
    {
        SsSprite currentSs;
        // Round numbers are 1-based. A round of 0, a round past the end of the list, or a round
        // with no sprite falls back to the first title.
        if (nowRound > 0 && nowRound <= ssTitles.Count && ssTitles[nowRound - 1] != null)
        {
            currentSs = ssTitles[nowRound - 1];
        }
        else
        {
            currentSs = ssTitles[0];
        }
        currentSs.gameObject.SetActive(true);

        currentSs.AddFrameEvent((int)EventFrame.NextPhase, () => { onNext(); });

        currentSs.AnimationFinished = (_) => { onFinish(); };

        GameUtility.Replay(currentSs);
    }

    protected override void destroyAnimations()
    {
        base.destroyAnimations();
        for (int i = 0; i < ssTitles.Count; i++)
        {
            Destroy(ssTitles[i].gameObject);
        }
        Destroy(this.gameObject);
    }
}
