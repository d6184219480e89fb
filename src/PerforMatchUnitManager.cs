/*
 * Sets up and submits the event unit edit screen. Start runs initialization only when the screen
 * was opened with a PerforMatchUnitLoadParameters; initialize lists the player's cards that are
 * outside the event unit and enables the decide button only while every slot is filled. Deciding
 * sends the unit and, on success, updates the player and leaves the screen.
 */
using System;
using System.Linq;
using Donuts;
using Donuts.Network;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

using DonutsCore = Donuts.Common.SingletonMonoBehaviour<SceneManager>;

public class PerforMatchUnitManager : PerforMatchSubSceneBase
{
    private const string EventUnitName = "イベントユニット01";
    [SerializeField]
    private Transform canvas;
    [SerializeField]
    private Button autoEditBtn, decideBtn;
    [SerializeField]
    private PerforMatchUnitInfo unitInfo;
    [SerializeField]
    private CardListPage cardList;
    [SerializeField]
    private UnitEditCommonPart common;

    private bool isFirst;
    
    private void Start()
    {
        if (DonutsCore.Instance.LoadParameter is PerforMatchUnitLoadParameters param)
        {
            isFirst = param.IsFirst;
            initialize();
        }
    }
    
    private void initialize()
    {
        setupBackButton(false);
        setupUnitTypeIcon();

        // Uses the first event unit, so the list must be non-empty.
        var eventUnit = Player.Instance.UserEventUnitList[0];
        // Cards with neither attack nor HP above zero are left out of both the editor and the
        // list.
        var userCardList = Player.Instance.UserCardList.Where(c => c.atk > 0 || c.hp > 0).ToList();
        var useIds = eventUnit.ActiveList.Select(c => c.UserCard.userCardId);
        // Deferred query: the exclusion is evaluated when MakeList enumerates it.
        var showCards = userCardList.Where(c => !useIds.Contains(c.userCardId));
        
        autoEditBtn.onClick.AddListener(common.OnTapAutoEdit);
        autoEditBtn.AddTapSE();
        decideBtn.onClick.AddListener(connectUnit);
        decideBtn.AddTapSE();

        unitInfo.OnUpdateStatus += () => decideBtn.interactable = unitInfo.IsAllCardSet;
        
        common.Initialize(cardList, userCardList);
        cardList.Initialize();
        // MakeList calls initTask.Next when done, so the queue waits for the list to be built.
        initTask.Enqueue(() => cardList.MakeList(showCards, initTask.Next));
        
        unitInfo.Initialize(eventUnit);

        startTask();
    }

    private void connectUnit()
    {
        // Sends the fixed unit name and the card ids in the order GetCardIds returns them.
        var request = ApiClient.Instance.MakeRequest<ResTeamBattleUnitEdit>(new StringParam<string>("unitName", EventUnitName), new ListParam<long>("position", unitInfo.GetCardIds()));
        request.OnSuccess += (res) =>
        {
            Player.Instance.UpdateEventUserList(res.teamBattleUserUnit);
            res.teamBattleUserUnit.RemoveFromSession(SessionKey.SpecialLessonBase);
            res.teamBattleUserUnit.RemoveFromSession(SessionKey.SpecialLessonPartner);
            // On first entry the flow goes on to the top sub-scene; otherwise it returns to the
            // previous screen.
            if (isFirst)
            {
                DonutsCore.Instance.LoadSubScene(SubScene.PerforMatchTop);
            }
            else
            {
                DonutsCore.Instance.Back();
            }
        };
        StartCoroutine(request.Connect());
    }
}
