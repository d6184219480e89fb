/*
 * Lists the cards that can partner the base card held in the session, and stores the chosen one.
 * Start collects partner cardIds from the evolution entries whose base is the base card's cardId.
 * It keeps the player's cards whose cardId is in that list and removes the base card itself. It
 * then adds a panel showing the base card before running the base start. Choosing a card saves it
 * to the session and goes back; if that load is aborted, the saved choice is deleted.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Donuts.Common;

/// <summary>
/// SpecialLessonの特訓アイドルを選択する画面を管理するクラス
/// </summary>
public class SpecialLessonPartnerSelectManager : SpecialLessonIdolSelectBase
{
    protected override Title title { get { return Title.SpecialLessonPartnerSelect; } }

    protected override bool isPartner { get { return true; } }

    List<int> evolutionPartnerIdList;

    protected override void Start()
    {
        //育成対象アイドルとの組み合わせで特訓可能なユーザーカードリストを作る
        var partners = MasterBase<EvolutionMaster>.FindAll(m => m.BaseCardId == baseCard.cardId);
        evolutionPartnerIdList = partners.Select(m => m.MaterialCardId).ToList();
        cards = Player.Instance.UserCardList.Where(canLesson).ToList();
        // The base card matches its own partner list when its cardId is listed as a material, so
        // it is taken out here.
        cards.Remove(baseCard);
        CardListLessonIdol.CreateInstance(initTask, baseCard, panel =>
        {
            panel.transform.SetParent(transform, false);
        });

        base.Start();
    }

    protected override void onDecided(CardListData data)
    {
        if (data.IsSelectable)
        {
            //特訓シーンから抜けた時はセッションから特訓アイドル選択状態を消す
            var key = SessionKey.SpecialLessonPartner;
            Player.Instance.SetSession(key, data.Card.userCardId);
            SceneManager.Instance.OnAbortLoad += () =>
            {
                Player.Instance.DeleteSession(key);
            };
            SceneManager.Instance.Back();
        }
    }

    /// <summary>
    /// 特訓可能かどうかを取得する
    /// - SpecialLesson対象のカードに設定されている場合はこのリストに入れる
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    private bool canLesson(NetworkModel.UserCard c)
    {
        return evolutionPartnerIdList.Contains((int)c.cardId);
    }
}
