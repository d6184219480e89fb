/*
 * Fills one side of the PvP score comparison, chosen by the serialized type: the player's own
 * results or the rival's. The rival side reverses win and lose so each panel's mark reads from its
 * own side. Rivals that are not users get covering images on combo, ranking, star and item fields
 * instead of numbers. The character illustration is queued on the caller's TaskQueue, and
 * everything else is set immediately.
 */
using Donuts;
using Donuts.Network;
using System.Linq;
using UIParts;
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;


public class PvpResultPanel : MonoBehaviour
{
    public enum Type
    {
        Me,
        Enemy
    }
    [SerializeField]
    RawImage chara;
    [SerializeField]
    Type type;
    [SerializeField]
    Image panel;
    [SerializeField]
    Sprite rarePanelSprite;
    [SerializeField]
    PvpResultMark result;
    [SerializeField]
    FrameTween tweenForSE;
    [SerializeField]
    LiveStageIcon icon;
    [SerializeField]
    Text userName;
    [SerializeField]
    ImageString score;
    [SerializeField]
    ImageString combo;
    [SerializeField]
    ImageString voltage;
    [SerializeField]
    ImageString ranking;
    [SerializeField]
    ImageString useStar;
    [SerializeField]
    ImageString useItem;
    [SerializeField]
    ImageString tension;
    [SerializeField]
    ImageString atk;
    [SerializeField]
    Image fullCombo;
    public void Initialize(TaskQueue task, PvpResultManager.Data data)
    {
        var matchResult = data.MatchResult;
        ILiveStageIcon target;
        EventResult result;
        var isEnemy = false;
        // Each ImageString is initialized with its style before any SetText call.
        score.Initialize(ImageString.Type.PvpResultPink);
        foreach (var t in new[] { combo, voltage, ranking, useStar, useItem})
        {
            t.Initialize(ImageString.Type.LiveStageScore30);
        }
        foreach (var t in new[] { tension, atk })
        {
            t.Initialize(ImageString.Type.LiveStageUnit);
        }
        if (type == Type.Me)
        {
            // The player's side reads userEventResult, and the UserEventResult cast supplies the
            // rating and event ranking.
            result = data.Result.userEventResult;
            var eventResult = result as UserEventResult;
            target = data.Leader;
            result = data.Result.userEventResult;
            userName.text = Player.Instance.UserStatus.userName;
            voltage.SetText(eventResult.rating);
            ranking.SetText(eventResult.eventRanking);
            if (matchResult != MatchResult.Draw)
            {
                // The win or lose sound plays when this panel's tween finishes showing; a draw
                // plays nothing.
                tweenForSE.OnShowFinish.AddListener(() => SoundManager.Instance.PlaySE(matchResult == MatchResult.Win ? SE.BattleWin : SE.BattleLose));
            }
        }
        else
        {
            var rival = (RivalType)data.RivalInfo.rivalType;
            // Any rival type other than User counts as an enemy, and a RareBoss also swaps in the
            // rare panel sprite.
            isEnemy = rival != RivalType.User;
            target = data.RivalInfo;
            result = data.Result.rivalEventResult;
            userName.text = data.RivalInfo.UserName;
            if (isEnemy)
            {
                voltage.SetText(data.RivalInfo.rating);
                if (rival == RivalType.RareBoss)
                {
                    panel.sprite = rarePanelSprite;
                }
            }
            else
            {
                
                voltage.SetText(data.RivalInfo.rating);
                ranking.SetText(data.RivalInfo.eventRanking);
            }
            // The match result is from the player's view, so the rival panel reverses it. Draw
            // passes through unchanged.
            if (matchResult == MatchResult.Win)
            {
                matchResult = MatchResult.Lose;
            }
            else if (matchResult == MatchResult.Lose)
            {
                matchResult = MatchResult.Win;
            }
            
        }
        

        task.EnqueueLoadTexture(CardMaster.GetStandUpIllustFileName(target.faceId), tex => chara.texture = tex);
        icon.SetData(target, ChartType.dummy);
        this.result.SetData(matchResult);
        score.SetText(result.pvpScore);
        tension.SetText(result.unitTension);
        atk.SetText(result.unitAtkWeightedSum);
        if (isEnemy)
        {
            // Enemy rivals get no combo, ranking, star or item numbers; enabling these Images
            // shows their graphic in place of the digits.
            foreach (var t in new[] { combo, ranking, useStar, useItem })
            {
                t.GetComponent<Image>().enabled = true;
            }
        }
        else
        {
            combo.SetText(result.maxCombo);
            useStar.SetText(result.useNumEventStar);
            // Item use is the sum of numRecoveryItem over every eventItemInfo entry. For example,
            // entries of 2 and 1 show 3.
            useItem.SetText(result.eventItemInfo.Select(i => i.numRecoveryItem).Sum());
        }
        if (result.isFullCombo)
        {
            fullCombo.enabled = true;
        }
    }
}
