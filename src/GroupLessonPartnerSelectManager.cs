/*
 * Multi-select picker for partner cards. The list holds every owned card except the base card,
 * with the previous partners passed in. The status bar tracks how many cards are selected and the
 * running cost. The select-all button and the decide button follow the list's selection state.
 * Deciding checks the 30-card limit and only then plays the animation. After the animation, the
 * selection is passed back to the lesson screen in a GroupLessonLoadParameter. The status bar, the
 * CheckAll cap and the decide check each use 30, so all three must change together.
 */
using System;
using System.Linq;
using UnityEngine;

using Donuts;
using Donuts.Network;
using NetworkModel;

/// <summary>
/// 素材アイドル選択
/// </summary>
public class GroupLessonPartnerSelectManager : GroupLessonBase
{
    [SerializeField]
    private GameObject subSceneCanvas;

    // ボタンに使います
    [SerializeField]
    private ButtonGroupManager buttonGroupManager;


    protected override Title title
    {
        get { return Title.LessonPartnersSelection; }
    }

    /// <summary>
    /// These fields are filled by queued callbacks. The handlers that use them only run after the
    /// UI they belong to exists.
    /// </summary>
    private CommandButton checkAll;
    private CommandButton decide;


    private StatusBar staBar;

    private CardListPage cardList;

    private UserCard baseCard;

    void Start()
    {
        // 強化対象のアイドルは外すので
        baseCard = getBaseCard();

        // すでに選択されているパートナー
        var partners = getPartners();

        StatusBar.CreateInstance(initTask,
            s =>
            {
                staBar = s;
                staBar.transform.SetParent(subSceneCanvas.transform, false);

                // The count starts from the partners passed in, but the cost starts at 0 until the
                // selection changes.
                staBar.AddItem(StatusItem.Type.SelectedIdol, partners.Length, 30);
                staBar.AddItem(StatusItem.Type.TotalLessonG, 0);
                staBar.AddItem(StatusItem.Type.PossesedG, Player.Instance.UserStatus.money);
            });

        // リスト用のボタン ※初期化時非表示
        buttonGroupManager.AddButtonGroup(initTask,
            button =>
            {
                // 編集ボタン
                button.SetUnitEdit();
            },
            button =>
            {
                // 全選択ボタン
                checkAll = button;
                checkAll.ChangeType(Title.GroupLesson, CommandButton.Type.CheckAll);
                checkAll.ChangeColor(CommandButton.Color.Blue);
                checkAll.ButtonTapped +=
                    () =>
                    {
                        // When anything is selected, a tap clears the whole selection. Otherwise
                        // it selects up to 30 cards.
                        if (cardList.ListManager.IsSelected())
                        {
                            cardList.ListManager.RemoveCheckAll();
                        }
                        else
                        {
                            cardList.ListManager.CheckAll(30);
                        }

                        // 合成費用の変更
                        updateStatus();
                    };
            },
            button =>
            {
                // 決定ボタン ※初期非表示
                decide = button;
                decide.ChangeType(Title.GroupLesson, CommandButton.Type.Decide);
                // Stays disabled until OnSelectChange reports a selection.
                decide.Disable();

                decide.AfterAnimation +=
                    () =>
                    {
                        // 遷移パラメータを作って
                        
                        // 選択されてるカードを渡す
						var list = cardList.ListManager.GetSelectedData().Select(c => c.Card).ToArray();

                        var param = new GroupLessonLoadParameter(list);

                        SceneManager.Instance.Back(param);
                    };

                decide.ButtonTapped +=
                    () =>
                    {
                        var list = cardList.ListManager.GetSelectedData().Select(c => c.Card).ToArray();

                        // A selection of more than 30 shows an error and stops, so the animation
                        // and the hand-back never run.
                        if (list.Length > 30)
                        {
                            BasePopUp<SimplePopup>.CreateInstance(popup =>
                            {
                                popup.AddTopInformation(MessageID.GroupLessonErrorCardOver, 30);
                                popup.AddButton(CanvasButton.Type.Yes);
                            });
                            return;
                        }

                        decide.PlayAnimation();

                    };
            });

        // 強化対象カードを除く一覧に
        var source = Player.Instance.UserCardList.Where(c => c != baseCard).ToArray();

        CardListPage.CreateInstance(initTask,
            source,
            c =>
            {
                cardList = c;
                cardList.transform.SetParent(subSceneCanvas.transform, false);

                // Locked cards cannot be selected as partners.
                cardList.ListManager.Config.CanSelectLocked = false;

                // 選択状態変更時
                cardList.ListManager.OnPickuped +=
                    card =>
                    {
                        updateStatus();
                    };

                cardList.ListManager.OnSelectChange +=
                    isSelected =>
                    {
                        // The decide button is enabled only while something is selected, and the
                        // select-all label switches between checking and unchecking.
                        decide.IsEnabled = isSelected;
                        checkAll.ChangeType(Title.GroupLesson,
                            isSelected ? CommandButton.Type.UncheckAll : CommandButton.Type.CheckAll);
                    };

            },
            partners
        );



        // パートナー対象カード　下部固定フレームなので
        CardListLessonIdol.CreateInstance(initTask,
            baseCard,
            panel =>
            {
                panel.transform.SetParent(subSceneCanvas.transform, false);
            });

        // かーらーの
        startTask();
    }

    /// <summary>
    /// Recomputes the count and cost from the list's current selection. The cost is 0 when there is
    /// no base card or nothing is selected.
    /// </summary>
    private void updateStatus()
    {
        var lowerItems = cardList.ListManager.GetSelectedData().Select(d => d.Card).ToArray();

        // ステータスバーを（選択したアイドル）
        staBar.ChangeValue(
            StatusItem.Type.SelectedIdol,
            lowerItems.Length
        );

        // 合成費を再計算
        var cost = calculateCost(baseCard, lowerItems);
        staBar.ChangeValue(StatusItem.Type.TotalLessonG, cost);
    }
}
