/*
 * Plays the VS lineup animation showing each side's three cards, then hands control on. Frame 10
 * shows the type effects and card names, and frame 40 calls onNext so the next phase can start.
 * Frame 41 hides the effects and names again, and the animation's end calls onFinish. The header
 * is shown whether the phase plays or is skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PerforMatchBattleVSPhase : PerforMatchBattlePhase
{
    [SerializeField]
    private SsSprite ssReady = null;
    [SerializeField]
    private List<Text> playerCardName = null;
    [SerializeField]
    private List<Text> rivalCardName = null;

    enum EventFrame {
        ShowTypeEffect = 10,    //TypeEffectを表示
        NextPhase = 40,    //次のフェーズへ
        HideTypeEffect = 41,   //Donus演出が終わって暗転した瞬間にTypeEffectを非表示にする
    }

    public override void Initialize(TaskQueue queue)
    {

    }

    public override void Play()
    {
        ssReady.gameObject.SetActive(true);

        // Card positions are 1-based. They choose both the sprite part names, such as chara_L2,
        // and the Text at index Position - 1.
        foreach (var card in manager.BattlePlayer.CardList)
        {
            ssReady.SetTextureAtName("chara_L" + card.Position, card.StandUpIllust);
            ssReady.SetTextureAtName("chara_BGname_L" + card.Position, card.NameTexture);
            ssReady.SetTextureAtName("frame_cardname_L" + card.Position, card.NameFrame);
            ssReady.SetTextureAtName("BG_type_L" + card.Position, manager.BattlePlayer.bg_type_S);
            playerCardName[card.Position - 1].text = card.Name;
        }

        foreach (var card in manager.BattleRival.CardList)
        {
            ssReady.SetTextureAtName("chara_R" + card.Position, card.StandUpIllust);
            ssReady.SetTextureAtName("chara_BGname_R" + card.Position, card.NameTexture);
            ssReady.SetTextureAtName("frame_cardname_R" + card.Position, card.NameFrame);
            ssReady.SetTextureAtName("BG_type_R" + card.Position, manager.BattleRival.bg_type_S);
            rivalCardName[card.Position - 1].text = card.Name;
        }

        ssReady.AddFrameEvent((int)EventFrame.ShowTypeEffect, () => 
        {
            manager.BattlePlayer.SetVSPhaseEffect();
            manager.BattleRival.SetVSPhaseEffect();
            playerCardName.ForEach(t => { t.gameObject.SetActive(true); });
            rivalCardName.ForEach(t => { t.gameObject.SetActive(true); });
        });

        ssReady.AddFrameEvent((int)EventFrame.NextPhase, () => onNext());

        // Hiding one frame after onNext keeps the effects up until the next phase has been
        // triggered.
        ssReady.AddFrameEvent((int)EventFrame.HideTypeEffect, () => 
        {
            manager.BattlePlayer.HideVSPhaseEffect();
            manager.BattleRival.HideVSPhaseEffect();
            playerCardName.ForEach(t => { t.gameObject.SetActive(false); });
            rivalCardName.ForEach(t => { t.gameObject.SetActive(false); });
        });
        ssReady.AnimationFinished = (_) => { onFinish(); };

        GameUtility.Replay(ssReady);
        manager.Header.Show();
    }

    protected override void destroyAnimations()
    {
        base.destroyAnimations();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Shows the header that Play would have shown, then runs the base skip, which destroys the
    /// phase objects and raises OnSkip.
    /// </summary>
    public override void Skip()
    {
        manager.Header.Show();
        base.Skip();
    }
}
