/*
 * Holds one card's battle-animation data. The constructor sets the id and base stats, and the
 * bonus setters raise Atk and Hp. Initialize fills in the name and type from the card master and
 * queues the card's three textures on the caller's TaskQueue. The texture properties stay null
 * until that queue runs the loads.
 */
using UnityEngine;

public class PerforMatchBattleAnimationCard
{
    public int Position { get; private set; }

    public long CardId { get; private set; }

    public string Name { get; private set; }

    public int LiveCardType { get; private set; }

    public long Atk { get; private set; }

    public long Hp { get; private set; }

    // SS用　立ち絵
    public Texture2D StandUpIllust { get; private set; }

    // SS用　カード名背景画像
    public Texture2D NameTexture { get; private set; }

    // SS用　フレーム
    public Texture2D NameFrame { get; private set; }

    public NetworkModel.TeamEffectPositionBase TeamBounus { get; private set; }

    public NetworkModel.TeamEffectPositionBase PersonalBounus { get; private set; }

    public PerforMatchBattleAnimationCard(long id, long atk, long hp)
    {
        CardId = id;
        Atk = atk;
        Hp = hp;
    }

    /// <summary>
    /// Adds only effectAtk and keeps the bonus object. Each call adds again, so two calls with
    /// effectAtk 50 raise Atk by 100.
    /// </summary>
    public void SetTeamTeamBounus(NetworkModel.TeamEffectPositionBase bonus)
    {
        TeamBounus = bonus;
        Atk += bonus.effectAtk;
    }

    /// <summary>
    /// Adds both attack and HP but does not keep the bonus object, unlike the team and personal
    /// setters.
    /// </summary>
    public void SetAudienceBonus(NetworkModel.TeamEffectPositionBase bonus)
    {
        Atk += bonus.effectAtk;
        Hp += bonus.effectHP;
    }

    public void SetPersonalBounus(NetworkModel.TeamEffectPositionBase bonus)
    {
        PersonalBounus = bonus;
        Atk += bonus.effectAtk;
        Hp += bonus.effectHP;
    }

    public void Initialize(TaskQueue queue, int pos, bool isPlayer)
    {
        this.Position = pos;

        var card = CardMaster.GetByPK(CardId);
        Name = card.CardName;
        LiveCardType = (int)card.CardTypeMaster.LiveCardType;

        var illustFileName = card.GetStandUpIllustFileName();
        queue.EnqueueLoadTexture(illustFileName, (tex) =>
        {
            StandUpIllust = tex;
        });

        // The CharacterId is padded to two digits, so 7 gives pvp_live_3_bg_name_07.png.
        var nameBGFileName = "pvp_live_3_bg_name_" + card.CharacterId.ToString("00") + ".png";
        queue.EnqueueLoadTexture(nameBGFileName, (tex) =>
        {
            NameTexture = tex;
        });

        // Player cards take the L_ frame and rivals take R_. A player card with LiveCardType 3
        // gives frame_cardname_L_03.png.
        var nameFrameFileName = "frame_cardname_" + (isPlayer ? "L_" : "R_") + LiveCardType.ToString("D2");
        queue.EnqueueLoadTexture(nameFrameFileName  + ".png", (tex) =>
        {
            NameFrame = tex;
        });
    }
}
