/*
 * Fetches the guest list for the chart held in the session, then builds the guest list and, during
 * the tutorial, plays the guest-select scene and shows a pointer arrow. The response callback
 * queues list building on initTask and then calls startTask. The tutorial step runs inside
 * startTask, after the list signals completion through initTask.Next. The back button and title
 * bar are set up at once, before any response arrives.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GuestSelectManager : LiveStageSubSceneBase
{
    [SerializeField]
    private MessageBar messageBar;
    [SerializeField]
    private GuestListManager listManager;

    protected override BgmID bgm { get { return BgmID.None; } }

    /// <summary>
    /// Screen position used for the tutorial pointer arrow.
    /// </summary>
    private readonly Vector2 TutorialArrowPositoin = new Vector2(332f, 160f);

    private void Start()
    {
        var chart = Player.Instance.GetSession<NetworkModel.Chart>(SessionKey.LiveStageChart);

        var req = makeSceneRequest<NetworkModel.ResLiveStageGuest>();
        req.OnSuccess += res =>
        {
            messageBar.UpdateText(res.message);

            initTask.Enqueue(() =>
            {
                // Each guest is wrapped with the chart type, and initTask.Next is the completion
                // callback, so the queue only advances once the list is built.
                listManager.MakeList(res.guestList.Select(g => new GuestListData(chart.Type,g)).ToList(), initTask.Next);
            });

            startTask(() => {
                //チュートリアル
                if(TutorialManager.Instance.InTutorial)
                {
                    TutorialManager.Instance.PlayADV(TutorialKind.LiveGuestSelect, () =>
                    {
                        TutorialPointerManager.Instance.Show(TutorialArrowPositoin);
                    });
                }
                
            });
        };
        StartCoroutine(req.Connect());
        //戻るボタンを表示
        showBackButton();

        //タイトルバーを出す
        showTitle(chart);
    }
}
