/*
 * Lets the player choose the profile card from all owned cards. The status bar shows the member
 * count. Deciding on a selectable card sends its userCardId. On success, the server's
 * newProfileCardId is stored and the screen goes back.
 */
using System;
using UnityEngine;

using Donuts;
using Donuts.Network;
using NetworkModel;

public class SelectProfileIdolManager : SubSceneBase
{
	protected override Title title
    {
        get { return Title.SelectProfileIdol; }
    }

	void Start()
	{
        setStatusBar();

        setCardList();

        startTask();
	}

    private void setStatusBar()
    {
        StatusBar.CreateInstance(initTask,
            s =>
            {
                s.transform.SetParent(transform, false);

                // These counts come from UserStatus.cardNum rather than the length of the card
                // list.
                var membersCount = Player.Instance.UserStatus.cardNum;
                var maxMembers = Player.Instance.UserStatus.maxCardNum;

                s.AddItem(StatusItem.Type.Members, (int)membersCount, (int)maxMembers);
            });
    }

    protected void setCardList()
    {
        CardListPage.CreateInstance(initTask,
            Player.Instance.UserCardList,
            cardList =>
            {
                // 位置合わせ
                cardList.transform.SetParent(transform, false);

                // Single selection. Cards used in a unit, an event unit or the current profile are
                // all selectable, and the profile label is hidden.
                cardList.ListManager.Config.IsMultiSelect = false;
                cardList.ListManager.Config.CanSelectUseUnit = true;
                cardList.ListManager.Config.CanSelectEventUnit = true;
                cardList.ListManager.Config.CanSelectUseProfile = true;
                cardList.ListManager.Config.ShowUseProfileLabel = false;

                cardList.ListManager.OnDecided += onDecided;
            });
    }

    private void onDecided(CardListData data)
    {
        // Cards that are not selectable are ignored, and no request is sent.
        if(!data.IsSelectable)
        {
            return;
        }

        var request = ApiClient.Instance.MakeRequest<ResProfileCardEdit>(new Donuts.Network.StringParam<long>("userCardId", data.Card.userCardId));

        request.OnSuccess +=
            res =>
            {
                // The id stored is the one the server returns, not the id that was sent.
                Player.Instance.UserStatus.UpdateProfileCardId(res.newProfileCardId);

                SceneManager.Instance.Back();
            };

        StartCoroutine(request.Connect());
    }
}
