/*
 * Builds the status bar and the three-button command group that lesson screens share, queuing each
 * on a caller-supplied TaskQueue. Each created element is exposed through a property, so Bar and
 * the buttons stay null until their queued task has run. The two select buttons play an animation
 * when tapped and then call the serialized panels' TapAction. The start button calls OnLessonStart
 * directly, so that delegate must be assigned before SetButton's task runs.
 */
using System;
using UnityEngine;

using Donuts;
using Donuts.Network;
using NetworkModel;

/// <summary>
/// LessonManagerのベース（パターンAとパターンBで共通の部分）
/// </summary>
public class CommonLessonManager : MonoBehaviour
{
    // 受け取り部
    [SerializeField]
    private LessonPanelBase idolPanel;

    // 受け取り部
    [SerializeField]
    private LessonPanelBase partnerPanel;


    // ボタンに使います
    [SerializeField]
    private ButtonGroupManager buttonGroupManager;


    public StatusBar Bar
    {
        get;
        private set;
    }

    public CommandButton SelectIdolButton
    {
        get;
        private set;
    }

    public CommandButton SelectPartnerButton
    {
        get;
        private set;
    }

    public CommandButton LessonStartButton
    {
        get;
        private set;
    }

	/// <summary>
	/// Read when SetButton's start-button callback runs. Delegate += copies the invocation list at
	/// that moment, so handlers added to OnLessonStart later never reach the button, and a null
	/// value adds nothing.
	/// </summary>
	public Action OnLessonStart = null;

    /// <summary>
    /// Group lessons show their cost in the total-lesson item, while SetSpecialLessonStatusBar uses
    /// the per-lesson item. Both go through setStatusBar.
    /// </summary>
    public void SetGroupLessonStatusBar(TaskQueue queue, int cost)
    {
        setStatusBar(queue, StatusItem.Type.TotalLessonG, cost);
    }

    public void SetSpecialLessonStatusBar(TaskQueue queue, int cost)
    {
        setStatusBar(queue, StatusItem.Type.LessonG, cost);
    }

    private void setStatusBar(TaskQueue queue, StatusItem.Type costType, int cost)
    {
        // The card counts are read here, when the task is queued. Money is read later, inside the
        // callback, when the status bar is actually created.
        var userCardNum = Player.Instance.UserCardList.Length;
        var maxCardNum = (int)Player.Instance.UserStatus.maxCardNum;

        // ステータスバー
        StatusBar.CreateInstance(queue,
            s =>
            {
                // Bar is set only here, so callers must not use it before this queued task has
                // run.
                Bar = s;

                // 位置合わせ
                Bar.transform.SetParent(transform, false);

                Bar.AddItem(StatusItem.Type.Members, userCardNum, maxCardNum);
                Bar.AddItem(costType, cost);
                Bar.AddItem(StatusItem.Type.PossesedG, Player.Instance.UserStatus.money);
            });
    }

    public void SetButton(TaskQueue queue)
    {
        // ボタン ※初期化時非表示
        buttonGroupManager.AddButtonGroup(queue,
            button =>
            {
                SelectIdolButton = button;
                SelectIdolButton.ChangeType(Title.GroupLesson, CommandButton.Type.LessonIdolSelect);
                SelectIdolButton.AfterAnimation += idolPanel.TapAction;
                // A tap only starts the animation; TapAction on the idol panel runs from
                // AfterAnimation once the animation ends.
                SelectIdolButton.ButtonTapped += SelectIdolButton.PlayAnimation;

            },
            button =>
            {
                SelectPartnerButton = button;
                SelectPartnerButton.ChangeType(Title.GroupLesson, CommandButton.Type.LessonPartnerSelect);
                SelectPartnerButton.AfterAnimation += partnerPanel.TapAction;
                SelectPartnerButton.ButtonTapped += SelectPartnerButton.PlayAnimation;
            },
            button =>
            {
                LessonStartButton = button;
                LessonStartButton.ChangeType(Title.GroupLesson, CommandButton.Type.LessonStart);
                // No animation step here, so the lesson-start handler fires on the tap itself.
                LessonStartButton.ButtonTapped += OnLessonStart;
            }
        );
    }
}
