/*
 * Shows the win or lose banner and a result board of both sides' cards, then waits for a tap. The
 * isPlayed flag makes Play run once. Skip calls Play instead of tearing the phase down, so it
 * shows the same screen. Only a tap reaches onFinish and the destroy step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PerforMatchBattleEndPhase : PerforMatchBattlePhase
{
    [SerializeField]
    private SsSprite ssResult = null;

    [SerializeField]
    private SsSprite ssBattleEndWin = null;

    [SerializeField]
    private SsSprite ssBattleEndLose = null;

    [SerializeField]
    private List<Text> playerCardName = null;

    [SerializeField]
    private List<Text> rivalCardName = null;


    bool isPlayed = false;

    enum EventFrame {
        ShowTypeEffect = 10,    //TypeEffectを表示
        SEPlayFrame = 20,    //SE再生
    }

    public override void Initialize(TaskQueue queue)
    {

    }

    public override void Play()
    {
        // Stops a second run when Skip follows Play.
        if (isPlayed) return;
        isPlayed = true;

        // 観客席、エフェクトは非表示にする
        manager.BattlePlayer.HideAudienceEffect();
        manager.BattleRival.HideAudienceEffect();


        // 終了画像
        SsSprite endSs = null;
        if (manager.TeamBattleFight.isVictory)
        {
            endSs = ssBattleEndWin;
        }
        else
        {
            endSs = ssBattleEndLose;
        }
        endSs.gameObject.SetActive(true);
        endSs.AddFrameEvent((int)EventFrame.SEPlayFrame, () =>
        {
            // Reads isVictory again at frame 20 to pick the win or lose sound that matches the
            // banner.
            SoundManager.Instance.PlaySE(manager.TeamBattleFight.isVictory ? SE.BattleWin : SE.BattleLose);
        });
        GameUtility.Replay(endSs);

        // ボーナス後ステータス
        ssResult.gameObject.SetActive(true);
        foreach (var card in manager.BattlePlayer.CardList)
        {
            ssResult.SetTextureAtName("chara_L" + card.Position, card.StandUpIllust);
            ssResult.SetTextureAtName("chara_BGname_L" + card.Position, card.NameTexture);
            ssResult.SetTextureAtName("frame_cardname_L" + card.Position, card.NameFrame);
            ssResult.SetTextureAtName("BG_type_L" + card.Position, manager.BattlePlayer.bg_type_S);
            // Positions are 1-based, so position 1 fills the first Text in the list.
            playerCardName[card.Position - 1].text = card.Name;
        }

        foreach (var card in manager.BattleRival.CardList)
        {
            ssResult.SetTextureAtName("chara_R" + card.Position, card.StandUpIllust);
            ssResult.SetTextureAtName("chara_BGname_R" + card.Position, card.NameTexture);
            ssResult.SetTextureAtName("frame_cardname_R" + card.Position, card.NameFrame);
            ssResult.SetTextureAtName("BG_type_R" + card.Position, manager.BattleRival.bg_type_S);
            rivalCardName[card.Position - 1].text = card.Name;
        }

        // The card names appear at frame 10 of the result board, not as soon as their text is set.
        ssResult.AddFrameEvent((int)EventFrame.ShowTypeEffect, () => 
        {
            playerCardName.ForEach(t => { t.gameObject.SetActive(true); });
            rivalCardName.ForEach(t => { t.gameObject.SetActive(true); });
        });
        GameUtility.Replay(ssResult);
    }

    /// <summary>
    /// A tap ends the phase through onFinish, which also fires Next if Next has not yet run.
    /// </summary>
    protected override void onTouch()
    {
        onFinish();
    }

    public override void Skip()
    {
        Play();
    }

    protected override void destroyAnimations()
    {
        base.destroyAnimations();
        Destroy(ssBattleEndWin.gameObject);
        Destroy(this.gameObject);
    }
}
