/*
 * Holds one side of the battle, player or rival: its animation cards, the team-type textures other
 * components read, and the bonus effects shown during the VS and cut-in phases. Initialize numbers
 * the cards by position, queues four texture loads named after the team type, and passes each type
 * effect to the cards at the listed positions. SetVSPhaseEffect and SetCutinPhaseEffect later play
 * the audience, team and personal bonus animations for cards that received those bonuses. The Hide
 * methods switch the shown pieces off again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;

public class PerforMatchBattler : MonoBehaviour
{
    /// <summary>
    /// These four textures stay null until their queued loads complete; the header reads
    /// header_frame when it is shown.
    /// </summary>
    public Texture2D bg_type_S { get; private set; }
    public Texture2D bg_type_L { get; private set; }
    public Texture2D status_frame { get; private set; }
    public Texture2D header_frame { get; private set; }

    public List<PerforMatchBattleAnimationCard> CardList { get; private set; }

    [SerializeField]
    private SsSprite ssAudience;

    /// <summary>
    /// Set only when an Audience effect is present; SetVSPhaseEffect checks it to decide whether to
    /// play the audience animation.
    /// </summary>
    private TeamBattleTypeEffectBase audienceBonus;

    [SerializeField]
    private List<SsSprite> ssTeamBonusVS;

    [SerializeField]
    private SsSprite ssTeamBonusCutin;


    [SerializeField]
    private List<SsSprite> ssPersonalBonusVS;

    [SerializeField]
    private SsSprite ssPersonalBonusCutin;

    [SerializeField]
    private ImageString CardAtkText;

    [SerializeField]
    private ImageString CardHpText;

    [SerializeField]
    private ImageString TeamBonusAtkText;

    [SerializeField]
    private ImageString PersonalBonusAtkText;

    [SerializeField]
    private ImageString PersonalBonusHpText;

    /// <summary>
    /// Values are cast from each effect's teamEffectType, so Param is 0 and Team is 3.
    /// </summary>
    public enum TeamBattleTypeEffect
    {
        /// <summary>なし</summary>
        Param,
        /// <summary>声援</summary>
        Audience,
        /// <summary>個人</summary>
        Personal,
        /// <summary>チーム</summary>
        Team,
    }

    public void Initialize(TaskQueue queue, List<PerforMatchBattleAnimationCard> cardList, bool isPlasyer, TeamBattleTypeEffectBase[] typeEffects, int teamType)
    {

        CardList = cardList;

        for (int i = 0; i < CardList.Count; i++)
        {
            // Positions are 1-based in list order, matching the num values in type effects; the VS
            // sprite index is the position minus one.
            CardList[i].Initialize(queue, i + 1, isPlasyer);
        }

        // teamType is padded to two digits. For example, team 3 loads BG_type_S_03.png,
        // BG_type_03.png, frame_cardstatus_L_03.png or frame_cardstatus_R_03.png, and
        // frame_name_you_03.png or frame_name_rival_03.png.
        queue.EnqueueLoadTexture("BG_type_S_" + teamType.ToString("D2") + ".png",
        s =>
        {
           bg_type_S = s;
        });

        queue.EnqueueLoadTexture("BG_type_" + teamType.ToString("D2") + ".png",
        s =>
        {
           bg_type_L = s;
        });

        queue.EnqueueLoadTexture("frame_cardstatus_" + (isPlasyer ? "L_" : "R_") + teamType.ToString("D2") + ".png",
        s =>
        {
           status_frame = s;
        });

        queue.EnqueueLoadTexture("frame_name_" + (isPlasyer ? "you_" : "rival_") + teamType.ToString("D2") + ".png",
        s =>
        {
           header_frame = s;
        });

        setTypeEffect(typeEffects);

    }

    private void setTypeEffect(TeamBattleTypeEffectBase[] typeEffects)
    {
        // Each positionList entry's num is a 1-based card position, so num 2 updates CardList[1].
        // Param effects have no case here and are ignored.
        foreach (var typeEffect in typeEffects)
        {
            switch ((TeamBattleTypeEffect)typeEffect.teamEffectType)
            {
                case TeamBattleTypeEffect.Audience:
                    audienceBonus = typeEffect;

                    foreach (var positionEffect in typeEffect.positionList)
                    {
                        var index = (int)positionEffect.num - 1;
                        CardList[index].SetAudienceBonus(positionEffect);
                    }
                    break;

                case TeamBattleTypeEffect.Personal:

                    foreach (var positionEffect in typeEffect.positionList)
                    {
                        var index = (int)positionEffect.num - 1;
                        CardList[index].SetPersonalBounus(positionEffect);
                    }
                    break;

                case TeamBattleTypeEffect.Team:

                    foreach (var positionEffect in typeEffect.positionList)
                    {
                        var index = (int)positionEffect.num - 1;
                        CardList[index].SetTeamTeamBounus(positionEffect);
                    }
                    break;
            }
        }
    }

    public void SetVSPhaseEffect()
    {
        // The audience animation plays once for the whole side; the team and personal VS
        // animations play per card.
        if (audienceBonus != null)
        {
            ssAudience.gameObject.SetActive(true);

            GameUtility.Replay(ssAudience);
        }

        foreach (var card in CardList)
        {
          if (card == null)
          {
              continue;
          }

          // The card position selects the VS sprite, so position 2 plays element 1 of each VS
          // sprite list.
          var index = card.Position - 1;
          if (card.TeamBounus != null)
          {
              ssTeamBonusVS[index].gameObject.SetActive(true);
              GameUtility.Replay(ssTeamBonusVS[index]);
          }

          if (card.PersonalBounus != null)
          {
              ssPersonalBonusVS[index].gameObject.SetActive(true);
              GameUtility.Replay(ssPersonalBonusVS[index]);
          }
        }
    }

    /// <summary>
    /// The audience animation is not hidden here; HideAudienceEffect does that separately.
    /// </summary>
    public void HideVSPhaseEffect()
    {
        foreach (var ss in ssTeamBonusVS)
        {
            ss.gameObject.SetActive(false);
        }

        foreach (var ss in ssPersonalBonusVS)
        {
            ss.gameObject.SetActive(false);
        }
    }

    public void HideAudienceEffect()
    {
        ssAudience.gameObject.SetActive(false);
    }

    /// <summary>
    /// Acts only on the first card at the given position, and only the bonus matching type plays.
    /// Team shows the team cut-in with its attack text from frame 15 to frame 50. Personal shows
    /// the HP and attack texts from frame 15 until the animation ends. Param shows the card's base
    /// attack and HP at once, with no animation. The power-up sound plays only when isPlayer is
    /// true.
    /// </summary>
    public void SetCutinPhaseEffect(int position, TeamBattleTypeEffect type, bool isPlayer = false)
    {
        foreach (var card in CardList)
        {
            if (position == card.Position)
            {
                if (card.TeamBounus != null)
                {
                    if (type == TeamBattleTypeEffect.Team)
                    {
                        ssTeamBonusCutin.gameObject.SetActive(true);
                        if (isPlayer == true)
                        {
                            SoundManager.Instance.PlaySE(SE.BattlePowerUp);
                        }

                        ssTeamBonusCutin.AddFrameEvent(15, () =>
                        {
                            TeamBonusAtkText.gameObject.SetActive(true);
                            TeamBonusAtkText.SetText(card.TeamBounus.effectAtk);
                        });

                        ssTeamBonusCutin.AddFrameEvent(50, () =>
                        {
                            TeamBonusAtkText.gameObject.SetActive(false);
                        });

                        ssTeamBonusCutin.AnimationFinished = (ss) =>
                        {
                            ssTeamBonusCutin.gameObject.SetActive(false);
                        };

                        GameUtility.Replay(ssTeamBonusCutin);
                    }
                }

                if (card.PersonalBounus != null)
                {
                    if (type == TeamBattleTypeEffect.Personal)
                    {
                        ssPersonalBonusCutin.gameObject.SetActive(true);
                        if (isPlayer == true)
                        {
                            SoundManager.Instance.PlaySE(SE.BattlePowerUp);
                        }

                        ssPersonalBonusCutin.AddFrameEvent(15, () =>
                        {
                            PersonalBonusHpText.gameObject.SetActive(true);
                            PersonalBonusHpText.SetText(card.PersonalBounus.effectHP);

                            PersonalBonusAtkText.gameObject.SetActive(true);
                            PersonalBonusAtkText.SetText(card.PersonalBounus.effectAtk);
                        });
                        ssPersonalBonusCutin.AnimationFinished = (ss) =>
                        {
                            PersonalBonusHpText.gameObject.SetActive(false);
                            PersonalBonusAtkText.gameObject.SetActive(false);
                            ssPersonalBonusCutin.gameObject.SetActive(false);
                        };
                        GameUtility.Replay(ssPersonalBonusCutin);
                    }
                }

                if (type == TeamBattleTypeEffect.Param)
                {
                    CardAtkText.gameObject.SetActive(true);
                    CardAtkText.SetText(card.Atk);

                    CardHpText.gameObject.SetActive(true);
                    CardHpText.SetText(card.Hp);
                }

                break;
            }
        }
    }

    /// <summary>
    /// Hides every text the cut-in phase can show; the cut-in sprites hide themselves when their
    /// animations finish.
    /// </summary>
    public void HideCutinPhaseEffect()
    {
        TeamBonusAtkText.gameObject.SetActive(false);
        PersonalBonusHpText.gameObject.SetActive(false);
        PersonalBonusAtkText.gameObject.SetActive(false);

        CardAtkText.gameObject.SetActive(false);
        CardHpText.gameObject.SetActive(false);
    }
}
