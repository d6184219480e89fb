/*
 * Helpers shared by the group lesson screens. They read the chosen base card from the session,
 * read the partner cards from the scene load parameter, and compute the lesson cost from both.
 */
using System.Linq;
using UnityEngine;

using Donuts;
using Donuts.Network;
using NetworkModel;

/// <summary>
/// アイドル強化時のベースクラス
/// </summary>
public class GroupLessonBase : SubSceneBase
{
    protected NetworkModel.UserCard getBaseCard()
    {
        // The id is stored in the session by the base-select screen. When no owned card has that
        // id, the result is null.
        long id = Player.Instance.GetSession<long>(SessionKey.GroupLessonBase);

        return Player.Instance.UserCardList.FirstOrDefault(
            c => c.userCardId == id
        );
    }

    protected NetworkModel.UserCard[] getPartners()
    {
        var loadParameter = SceneManager.Instance.LoadParameter as GroupLessonLoadParameter;
        // Any load parameter that is missing or of another type yields an empty array, so callers
        // can rely on Length without a null check.
        if (loadParameter == null)
        {
            return new UserCard[0];
        }

        return loadParameter.SelectedPartners;
    }

    protected int calculateCost(NetworkModel.UserCard baseCard, NetworkModel.UserCard[] partners)
    {
        // A missing base card or no partners means a cost of 0, which also avoids dividing by zero
        // below.
        if (baseCard == null || partners.Length == 0)
        {
            return 0;
        }

        var p1 = baseCard.level * partners.Length;
        // This is the mean partner level. For example, a base card at level 10 with partners at
        // levels 5 and 7 gives p1 = 20 and p2 = 12 / 2 = 6, so the cost is (20 + 6) * 100 = 2600.
        var p2 = partners.Select(c => c.level).Sum() / partners.Length;

        return (int)(p1 + p2) * 100;
    }
}
