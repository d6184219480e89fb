/*
 * Shows the present box. Start fetches the box, and initialize then queues the status bar, the
 * attention texture, the two buttons and the list build before starting the queue. Receiving sends
 * the selected present ids. On success it shows the server's message, merges any returned status,
 * cards, potentials and items into Player.Instance, and then fetches the box again to reload the
 * list and the count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using Donuts;
using Donuts.Network;
using NetworkModel;

public class PresentManager : SubSceneBase
{
    /// <summary>
    /// Used both as the status bar maximum and as the cap for select-all.
    /// </summary>
    private const int MaxPresent = 200;

    [SerializeField]
    private Canvas subSceneCanvas;

    // ボタンに使います
    [SerializeField]
    private ButtonGroupManager buttonGroupManager;

    // リスト
    [SerializeField]
    private PresentListManager presentList;

    [SerializeField]
    private RawImage attentionImage;

    private CommandButton checkAll;


    private StatusBar staBar;
    private CommandButton recieve;

    protected override Title title
    {
        get { return Title.Present; }
    }

    void Start()
    {
        // 情報取得
        var request = this.makeSceneRequest<ResPresentBox>();

        request.OnSuccess +=
            res =>
            {
                // The queue is built only once the box data has arrived.
                initialize(res);
            };

        StartCoroutine(request.Connect());
    }

    private void initialize(ResPresentBox res)
    {
        StatusBar.CreateInstance(initTask,
            s =>
            {
                staBar = s;

                // 位置合わせ
                staBar.transform.SetParent(subSceneCanvas.transform, false);

                staBar.AddItem(StatusItem.Type.TotalPresent, res.userPresentList.Length, MaxPresent);
            });

        initTask.EnqueueLoadTexture("present_attention.png",
            t =>
            {
                attentionImage.texture = t;
            });

        buttonGroupManager.AddButtonGroup(initTask,
            button =>
            {
                checkAll = button;

                checkAll.ChangeType(Title.Present, CommandButton.Type.CheckAll);

                checkAll.ChangeColor(CommandButton.Color.Blue);

                checkAll.ButtonTapped +=
                    () =>
                    {
                        // Unlike the partner picker, this clears the selection only when every
                        // present is selected. Otherwise it selects up to MaxPresent.
                        if (presentList.IsAllSelected())
                        {
                            presentList.RemoveCheckAll();
                        }
                        else
                        {
                            presentList.CheckAll(MaxPresent);
                        }
                    };

            },
            button =>
            {
                recieve = button;

                // Stays disabled until the list reports a selection.
                recieve.Disable();

                recieve.ChangeType(Title.Present, CommandButton.Type.Recieve);

                recieve.ButtonTapped +=
                    () =>
                    {
                        recievePresent(presentList.GetSelectedData());
                    };
            }
        );

        initTask.Enqueue(
            () =>
            {
                // The list is built asynchronously. This task ends only when initTask.Next runs in
                // the build callback, and the handlers are attached there.
                presentList.MakeList(res.userPresentList.Select(p => new PresentListData(p)).ToList(),
                    () =>
                    {
                        // プレゼントのリストを表示
                        presentList.OnSelectChange +=
                            isSelected =>
                            {
                                recieve.IsEnabled = isSelected;
                            };

                        presentList.OnAllSelectChange +=
                            isAllSelected =>
                            {
                                var type = isAllSelected ? CommandButton.Type.UncheckAll : CommandButton.Type.CheckAll;
                                checkAll.ChangeType(Title.Present, type);
                            };

                        // An empty box leaves select-all disabled.
                        checkAll.IsEnabled = presentList.DataCount != 0;

                        initTask.Next();
                    });
            });

        // かーらーの
        startTask();
    }

    private void recievePresent(List<PresentListData> selectedData)
    {
        // Only the UserPresentId of each selected entry is sent.
        var list = selectedData.Select(c => c.UserPresentId).ToArray();

        var request = ApiClient.Instance.MakeRequest<ResPresentResult>(new Donuts.Network.ListParam<long>("userPresentId", list));

        request.OnSuccess +=
            res =>
            {
                // 結果を表示
                BasePopUp<SimplePopup>.CreateInstance(popup =>
                {
                    // InputBlocker is released inside the popup callback, once the popup has been
                    // created.
                    InputBlocker.Instance.Release();
                    popup.AddTopInformation(res.resultMessage, HelpID.None);
                    popup.AddButton(CanvasButton.Type.OK);
                });
                // ステータス
                if(res.userStatus != null)
                {
                    Copier.CopyProperty(res.userStatus, Player.Instance.UserStatus);
                }
                // プレイヤー持ちカード
                if (res.userCardList != null)
                {
                    Player.Instance.AddCards(res.userCardList);
                }
                if (res.userCardPotential != null)
                {
                    Player.Instance.AddCardPotentials(res.userCardPotential);
                }
                // アイテム
                if (res.userItemList != null)
                {
                    Player.Instance.AddItems(res.userItemList);
                }

                // 一覧情報を更新
                updateInformation();
            };

        StartCoroutine(request.Connect());
    }

    private void updateInformation()
    {
        var request = ApiClient.Instance.MakeRequest<ResPresentBox>();

        request.OnSuccess +=
            res =>
            {
                // The list is rebuilt from a fresh fetch rather than by removing the received
                // entries locally.
                presentList.Reload(res.userPresentList.Select(p => new PresentListData(p)).ToList(),
                    () =>
                    {
                        checkAll.IsEnabled = res.userPresentList.Any();

                        // The reloaded list starts with nothing selected, so the receive button is
                        // disabled again.
                        recieve.Disable();
                    });

                // 個数を変更
                staBar.ChangeValue(StatusItem.Type.TotalPresent, res.userPresentList.Length);
            };

        StartCoroutine(request.Connect());
    }



}
