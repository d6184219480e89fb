/*
 * Lists the player's cards that can be the base of a special lesson. When one is chosen, it stores
 * it in the session and returns to the previous screen. A card qualifies only if it is not already
 * special, its cost is not 999 and the player owns at least two cards with the same cardId.
 */
using System.Linq;
using NetworkModel;
using Donuts.Common;

/// <summary>
/// SpecialLessonの育成対象アイドルを選択する画面を管理するクラス
/// </summary>
public class SpecialLessonBaseSelectManager : SpecialLessonIdolSelectBase
{
    protected override Title title { get { return Title.SpecialLessonBaseSelect; } }

    protected override void Start()
    {
        // Filled before base.Start, which passes cards to the status bar and the card list.
        cards = Player.Instance.UserCardList.Where(canLesson).ToList();
        base.Start();
    }

    protected override void onDecided(CardListData data)
    {
        if (data.IsSelectable)
        {
            Player.Instance.SetSession(SessionKey.SpecialLessonBase, data.Card.userCardId);
            // Clears any partner chosen earlier, since it was picked for the previous base.
            Player.Instance.DeleteSession(SessionKey.SpecialLessonPartner);
            SceneManager.Instance.Back();
        }
    }

    private bool canLesson(UserCard c)
    {
        return isBeforeLesson(c) && isNormalCost(c) && isDuplicate(c);
    }

    private bool isDuplicate(UserCard c)
    {
        // The count includes the card itself, so 2 means at least one other copy.
        return Player.Instance.UserCardList.Count(uc => uc.cardId == c.cardId) >= 2;
    }

    /// <summary>
    /// まだ特訓してないアイドルかどうかを調べる
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    private bool isBeforeLesson(UserCard c)
    {
        return !c.Master.IsSpecial;
    }

    /// <summary>
    /// コスト999は特訓不可
    /// </summary>
    private bool isNormalCost(UserCard c)
    {
        return c.Master.Cost != 999;
    }
}
