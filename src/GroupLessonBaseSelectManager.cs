/*
 * Lets the player pick the card to train. The list shows owned cards minus the partners already
 * chosen. Picking a card previews the cost against those partners in the status bar. Deciding on a
 * selectable card stores its userCardId in the session under GroupLessonBase and goes back, where
 * getBaseCard reads it. The status bar task is queued before the card list task, and the pickup
 * handler uses the status bar through the captured local.
 */
using System;
using System.Linq;
using UnityEngine;

using Donuts;
using Donuts.Network;
using NetworkModel;

/// <summary>
/// 強化対象アイドル選択。
/// </summary>
public class GroupLessonBaseSelectManager : GroupLessonBase
{
    [SerializeField]
    private GameObject subSceneCanvas;

    protected override Title title
    {
        get { return Title.LessonIdolSelection; }
    }

    void Start()
    {
        StatusBar status = null;
        StatusBar.CreateInstance(initTask,
            s =>
            {
                status = s;
                status.transform.SetParent(subSceneCanvas.transform, false);

                status.AddItem(StatusItem.Type.Members,
                    Player.Instance.UserCardList.Length,
                    Player.Instance.UserStatus.maxCardNum);

                // This starts at 0 and is updated by the pickup handler below.
                status.AddItem(StatusItem.Type.TotalLessonG, 0);

                status.AddItem(StatusItem.Type.PossesedG, Player.Instance.UserStatus.money);
            });

        var partners = getPartners();

        // Cards already chosen as partners are left out, so a partner cannot also be chosen as the
        // base card.
        var list = Player.Instance.UserCardList.Except(partners);

        CardListPage.CreateInstance(initTask,
            list,
            cardList =>
            {
                // 位置合わせ
                cardList.transform.SetParent(subSceneCanvas.transform, false);

                // Only one card can be chosen, and cards at max level are not selectable.
                cardList.ListManager.Config.IsMultiSelect = false;
                cardList.ListManager.Config.CanSelectLevelMax = false;
                cardList.ListManager.Config.CanSelectUseProfile = true;
                cardList.ListManager.Config.CanSelectUseUnit = true;
                cardList.ListManager.Config.CanSelectEventUnit = true;

                cardList.ListManager.OnDecided +=
                    card =>
                    {
                        // Deciding on a card that is not selectable does nothing, and the screen
                        // stays open.
                        if(card.IsSelectable)
                        {
                            Player.Instance.SetSession(SessionKey.GroupLessonBase, card.Card.userCardId);
                            SceneManager.Instance.Back();
                        }
                    };

                cardList.ListManager.OnPickuped +=
                    card =>
                    {
                        // 合成費の計算
                        var cost = calculateCost(card.Card, partners);
                        status.ChangeValue(StatusItem.Type.TotalLessonG, cost);
                    };
            });

        startTask();
    }
}
