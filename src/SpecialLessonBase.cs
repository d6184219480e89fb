/*
 * Base for special lesson scenes that resolves the base and partner cards from ids stored in the
 * session and prices the lesson by the base card's rarity.
 */
using Donuts;
using System.Linq;

public class SpecialLessonBase : SubSceneBase
{
    /// <summary>
    /// Looked up on each access; null when the stored id, 0 by default, matches no owned card.
    /// </summary>
    protected NetworkModel.UserCard baseCard
    {
        get
        {
            var id = Player.Instance.GetSession(SessionKey.SpecialLessonBase, 0L, false);
            return Player.Instance.UserCardList.FirstOrDefault(c => c.userCardId == id);
        }
    }

    protected NetworkModel.UserCard partnerCard
    {
        get
        {
            var id = Player.Instance.GetSession(SessionKey.SpecialLessonPartner, 0L, false);
            return Player.Instance.UserCardList.FirstOrDefault(c => c.userCardId == id);
        }
    }

    private enum LessonCost
    {
        Bronze = 500,
        Silver = 5000,
        Gold = 10000,
        Platinum = 15000,
    }

    /// <summary>
    /// Returns 0 when either card is missing or the base rarity is none of the four listed.
    /// Otherwise only the base card's rarity counts; for example, a Gold base costs 10000 whatever
    /// the partner is.
    /// </summary>
    protected int calculateCost()
    {
        var cost = 0;
        if (baseCard == null || partnerCard == null)
        {
            return cost;
        }

        switch (baseCard.Master.Rarity)
        {
            case Rarity.Bronze:    cost = (int)LessonCost.Bronze;   break;
            case Rarity.Silver:    cost = (int)LessonCost.Silver;   break;
            case Rarity.Gold:      cost = (int)LessonCost.Gold;     break;
            case Rarity.Platinum:  cost = (int)LessonCost.Platinum; break;
        } 

        return cost;
    }
}
