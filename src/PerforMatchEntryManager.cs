/*
 * Builds the event entry screen. On start it requests the common event data, stores it in the
 * session, then lays out the screen from the event status: backdrop, side menu, team info, the
 * start button's action and sprite, and a countdown. The button hides before the event opens,
 * gives way to a waiting image once entered during entry, leads to team selection without entry,
 * or leads to the unit or top screen once entered during the event. Once startTask calls back, a
 * coroutine pulses the start button's alpha without end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Donuts;
using Donuts.Common;
using Donuts.Network;

public class PerforMatchEntryManager : PerforMatchSubSceneBase
{
    [SerializeField]
    private RawImage characterBackGround;
    [SerializeField]
    private PerforMatchEntryTeamInfo teamInfo;
    [SerializeField]
    private Button startButton;
    [SerializeField]
    private Image startWaiting;
    [SerializeField]
    private RawImage timerImage;
    [SerializeField]
    private EventSideMenu sideMenu;  //イベントサイドメニュー
    [SerializeField]
    private EventDeadlineTimer timer;
    [SerializeField]
    private RawImage closedImage;
    private EventType curEventType;

    //enum
    private enum EventType : int
    {
        Closed = 0, //開催前
        EntryTimeNoEntry,   //参加受付中 出場権なし
        EntryTimeEntered,   //参加受付中 出場権あり
        OpenNoEntry,   //開催中 出場権なし
        OpenEntered,   //開催中 出場権あり
    }

    private void Start()
    {
        var req = makeSceneRequest<NetworkModel.ResTeamBattleMain>();
        req.OnSuccess += (res) =>
        {
            // Stored before initialize because initialize and the base class properties read
            // commonData back from the session.
            commonData = res;
            initialize();
        };
        StartCoroutine(req.Connect());
    }

    private void initialize()
    {
        setupHomeButton();

        var info = commonData;
        initTask.EnqueueLoadTexture("teamBattle_1_chara_base.png", (t) => characterBackGround.texture = t);
        sideMenu.Initialize(initTask, info.rewardUrl, info.rankingUrl, info.numRule);

        // With no teamBattleTop, the team info keeps its scene state.
        if (info.teamBattleTop != null)
        {
            teamInfo.Initialize(initTask, info.teamBattleTop.teamBattleTeamStatus.rank, info.teamBattleUserStatus.team);
        }

        //ボタン
        startButton.onClick.RemoveAllListeners();
        startButton.AddTapSE();
        // eventStatus values outside 0–4 match no case, leaving the button visible with no click
        // action.
        curEventType = (EventType)info.eventStatus;
        switch (curEventType)
        {
            //開催前
            case EventType.Closed:
                //画像変更
                initTask.EnqueueLoadTexture("pvp_live_1_event_closed_circle.png", (t) =>
                {
                    closedImage.texture = t;
                    closedImage.gameObject.SetActive(true);
                });
                startButton.gameObject.SetActive(false);
                break;
            //受付中 参加メンバー選択済み
            case EventType.EntryTimeEntered:
                // Hides the rank image while showing the team type icon and name.
                teamInfo.ToggleImages(false);
                startButton.gameObject.SetActive(false);
                startWaiting.gameObject.SetActive(true);
                break;
            //受付中・開催中 出場権なし
            case EventType.EntryTimeNoEntry:
            case EventType.OpenNoEntry:
                //チーム参加へ
                startButton.onClick.AddListener(() =>
                { 
                    SceneManager.Instance.LoadSubScene(SubScene.PerforMatchTeamSelect);
                });
                break;
            //開催中 出場権あり
            case EventType.OpenEntered:
                startButton.onClick.AddListener(() =>
                {
                    //リーダー未登録なら登録へ
                    if (SingletonBase<Player>.Instance.UserEventUnitList[0].GetLeader() == null)
                    {
                        PerforMatchUnitLoadParameters param = new PerforMatchUnitLoadParameters(true);
                        SceneManager.Instance.LoadSubScene(SubScene.PerforMatchUnit, param);
                    }
                    else
                    {
                        SceneManager.Instance.LoadSubScene(SubScene.PerforMatchTop);
                    }
                });
                break;
        }

        // "entry" for the two no-entry statuses and "continue" for the rest, Closed included,
        // where the button is hidden.
        var eventTypeName = curEventType == EventType.EntryTimeNoEntry || curEventType == EventType.OpenNoEntry ?
            "entry" : "continue";

        initTask.EnqueueLoadFromResources<Sprite>("PerforMatch/entry/teamBattle_1_event_status_" + eventTypeName,
                (t) => startButton.image.sprite = t);
        initTask.EnqueueLoadFromResources<Sprite>("PerforMatch/entry/teamBattle_1_event_status_" + eventTypeName + "_on",
                (t) => startButton.ChangeSpriteState(t));

        //タイマーセットアップ
        long remainingTime;

        //エントリー中のとき
        if (curEventType == EventType.EntryTimeEntered || curEventType == EventType.EntryTimeNoEntry)
        {
            remainingTime = info.battleStartTime - Donuts.Common.Utility.GetUnixTime();
        }
        else
        {
            remainingTime = info.endTime - Donuts.Common.Utility.GetUnixTime();
            if (remainingTime <= 0)
            {
                remainingTime = 0;
            }
        }
        initTask.EnqueueLoadTexture("pvp_live_1_time.png", (t) => timerImage.texture = t);
        timer.Initialize(ImageString.Type.PvpTopTimer);
        StartCoroutine(GameUtility.UpdateTimer(remainingTime, timer.UpdateImageString));

        //開始
        startTask(() => StartCoroutine(buttonFade()));
    }

    //ボタンの点滅
    private const float FadeRate = 0.03f;
    private const float WaitFadeOut = 1.0f;
    private const float WaitFadeIn = 0.1f;
    private const float MinAlpha = 0.25f;

    /// <summary>
    /// Each step moves alpha by 0.03 every 0.01s. From 1.0 to 0.25 takes 25 steps (about 0.25s,
    /// more at low frame rates), then a 0.1s pause, 25 steps back up, and a 1.0s pause.
    /// </summary>
    private IEnumerator buttonFade()
    {
        var canvas = startButton.GetComponent<CanvasRenderer>();
        // One-second pause before the first pulse.
        yield return new WaitForSeconds(1.0f);

        // Loops until the coroutine stops with its GameObject or component.
        while (true)
        {
            //透明に
            while (canvas.GetAlpha() > MinAlpha)
            {
                var diff = canvas.GetAlpha() - FadeRate;
                // Clamping lands alpha exactly on MinAlpha so the inner loop ends.
                if (diff <= MinAlpha)
                {
                    diff = MinAlpha;
                }
                canvas.SetAlpha(diff);
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(WaitFadeIn);   //ちょっと待機

            //戻す
            while (canvas.GetAlpha() < 1.0f)
            {
                var diff = canvas.GetAlpha() + FadeRate;
                if (diff >= 1.0f)
                {
                    diff = 1.0f;
                }
                canvas.SetAlpha(diff);
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(WaitFadeOut);  //ちょっと待機
        }
    }

}
