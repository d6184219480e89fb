/*
 * Shows one cut-in per card position in turn, pairing the player's and the rival's card at the
 * same index. Play registers the same frame events on every cut-in and then starts the first one.
 * Each cut-in's frame-110 event hides the names and calls nextAnime, which starts the next cut-in,
 * so the cut-ins run as a chain. The shared currentIndex picks the cards shown and is passed to
 * the battlers' effect calls.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class PerforMatchBattleCutInPhase : PerforMatchBattlePhase
{

    [SerializeField]
    private List<SsSprite> ssCutins = null;

    /// <summary>
    /// Index of the next cut-in to start. nextAnime raises it right after starting each one.
    /// </summary>
    int currentIndex;

    [SerializeField]
    private Text playerCardName = null;

    [SerializeField]
    private Text rivalCardName = null;

    enum EventFrame
    {
        TeamTypeEffectShow = 1,    //チームタイプのエフェクト表示
        CardNameShow = 5,    //カード名表示表示
        CardParameterShow = 10,    //ステータス表示表示
        PersonalTypeEffectShow = 45,    //カード固有エフェクト表示表示
        SEPlayFrame = 92,    //SE再生
        EffectHide = 95,    //エフェクト非表示
        NextPhase = 110,    //次のフェイズへ行く
    }

    public override void Initialize(TaskQueue queue)
    {
        currentIndex = 0;
    }

    public override void Play()
    {
        for (int i = 0; i < ssCutins.Count; i++)
        {
            var currentSs = ssCutins[i];
            // The lambdas read the currentIndex field when the frame fires, not when they are
            // registered. nextAnime raises that field just after it starts the replay.
            currentSs.AddFrameEvent((int)EventFrame.TeamTypeEffectShow, () => 
            {
                // チームタイプ表示
                manager.BattlePlayer.SetCutinPhaseEffect(currentIndex, PerforMatchBattler.TeamBattleTypeEffect.Team, true);
                manager.BattleRival.SetCutinPhaseEffect(currentIndex, PerforMatchBattler.TeamBattleTypeEffect.Team, false);
            });

            currentSs.AddFrameEvent((int)EventFrame.CardNameShow, () => {
                playerCardName.gameObject.SetActive(true);
                rivalCardName.gameObject.SetActive(true);
            });

            currentSs.AddFrameEvent((int)EventFrame.CardParameterShow, () => 
            {
                // コンボ表示
                manager.BattlePlayer.SetCutinPhaseEffect(currentIndex, PerforMatchBattler.TeamBattleTypeEffect.Param, false);
                manager.BattleRival.SetCutinPhaseEffect(currentIndex, PerforMatchBattler.TeamBattleTypeEffect.Param, false);
            });

            currentSs.AddFrameEvent((int)EventFrame.PersonalTypeEffectShow, () => 
            { 
                manager.BattlePlayer.SetCutinPhaseEffect(currentIndex, PerforMatchBattler.TeamBattleTypeEffect.Personal, true);
                manager.BattleRival.SetCutinPhaseEffect(currentIndex, PerforMatchBattler.TeamBattleTypeEffect.Personal, false);
            });            

            currentSs.AddFrameEvent((int)EventFrame.SEPlayFrame, () => 
            {
                SoundManager.Instance.PlaySE(SE.BattleShowCombo);
            });

            currentSs.AddFrameEvent((int)EventFrame.EffectHide, () => 
            {
                manager.BattlePlayer.HideCutinPhaseEffect();
                manager.BattleRival.HideCutinPhaseEffect();
            });

            // Chains to the next cut-in. On the last one, nextAnime finds the index past the end
            // and closes the phase.
            currentSs.AddFrameEvent((int)EventFrame.NextPhase, () => 
            {
                playerCardName.gameObject.SetActive(false);
                rivalCardName.gameObject.SetActive(false);
                nextAnime();
            });
        }
        nextAnime();
    }

    private void nextAnime()
    {
        // Ends the phase once every cut-in has played, or early at a null entry, calling onNext
        // before onFinish. With three cut-ins, the fourth call sees index 3 and finishes.
        if (currentIndex >= ssCutins.Count || ssCutins[currentIndex] == null)
        {
            onNext();
            onFinish();
            return;
        }
        var currentSs = ssCutins[currentIndex];
        currentSs.gameObject.SetActive(true);

        // Both battlers need at least as many cards as there are cut-ins. The card textures come
        // from each card's Initialize loads.
        var playerCard = manager.BattlePlayer.CardList[currentIndex];
        currentSs.SetTextureAtName("cutin_chara_L1", playerCard.StandUpIllust);
        currentSs.SetTextureAtName("chara_BGname_L", playerCard.NameTexture);
        currentSs.SetTextureAtName("frame_cardname_L", playerCard.NameFrame);
        currentSs.SetTextureAtName("BG_type_L", manager.BattlePlayer.bg_type_L);
        currentSs.SetTextureAtName("frame_cardstatus_L", manager.BattlePlayer.status_frame);
        playerCardName.text = playerCard.Name;

        var rivalCard = manager.BattleRival.CardList[currentIndex];
        currentSs.SetTextureAtName("cutin_chara_R1", rivalCard.StandUpIllust);
        currentSs.SetTextureAtName("chara_BGname_R", rivalCard.NameTexture);
        currentSs.SetTextureAtName("frame_cardname_R", rivalCard.NameFrame);
        currentSs.SetTextureAtName("BG_type_R", manager.BattleRival.bg_type_L);
        currentSs.SetTextureAtName("frame_cardstatus_R", manager.BattleRival.status_frame);
        rivalCardName.text = rivalCard.Name;

        GameUtility.Replay(currentSs);
        currentIndex++;
    }

    protected override void destroyAnimations()
    {
        base.destroyAnimations();
        Destroy(this.gameObject);
    }
}
