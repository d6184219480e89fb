/*
 * Declares interfaces for selectable list entries, scout responses, and live stage icons and
 * leaders, plus enums for note evaluation, action icons and live card types.
 */
using System;
using Donuts.Master;

public interface IListData
{
    bool IsSelected { get; set; }
    bool IsPickuped { get; set; }
}

public interface IResScout
{
    long ScoutId { get; }
    long Progress { get; }
    bool GetItem1 { get; }
    bool GetItem2 { get; }
    bool GetItem3 { get; }
    bool NextFlg { get; }
    NetworkModel.UserIcon UserIcon { get; }
}

public enum Evaluation
    {
        None,
        Miss,
        Bad,
        Good,
        Great,
        Perfect,
        Max,
    }

    public enum ActionIconTypes
    {
        None,
        NicoMessage,
        Ferver,
        IdolMail,

        /// <summary>
        /// Only Stamina and Charisma carry a Location attribute; the other icon types have none.
        /// </summary>
        [Location(18, 176)]
        Stamina,

        [Location(147, 176)]
        Charisma
    }

    /// <summary>
    /// vocal through dancer are 1 to 5, the same numbers as CardType Vocalist through Dancer, with
    /// notype at 0.
    /// </summary>
    public enum LiveCardType
    {
        notype = 0,
        vocal = 1,
        variety,
        model,
        player,
        dancer
    }

    public interface ILiveStageIcon
    {
        long faceId { get; }
        LiveCardType CardType { get; }
    }

    /// <summary>
    /// A leader is also an icon, so it supplies faceId and CardType alongside its card id and skill
    /// texts.
    /// </summary>
    public interface ILiveStageLeader : ILiveStageIcon
    {
        long cardId { get; }
        string liveLeaderSkillName { get; }
        string liveLeaderSkillDescription { get; }
    }
