/*
 * Builds the comment-log screen once the greeting history arrives: Start sends the request, and
 * createPage wires two button groups, fills the list with greetings and messages, opens the
 * greeting tab, then switches to the tab named by a CommentLoadParameter if one was passed. The
 * second group's buttons are kept in fields so the selection and tab overrides can relabel and
 * enable them as the list changes. Both delete buttons go through confirmDeleteComment, with
 * deleteGreeting or deleteMessage as the action to run.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Donuts;
using Donuts.Network;
using Donuts.Common;
using DonutsCore = Donuts.Common.SingletonMonoBehaviour<SceneManager>;
using NetworkModel;

public class CommentLogManager : CommonCommentLogManager
{
    /// <summary>
    /// Scene load parameter that picks which tab opens; createPage casts its Type to TabLocation by
    /// numeric value.
    /// </summary>
    public class CommentLoadParameter : ISceneLoadParameter
    {
        public CommonCommentLogManager.Type CommentType;
        public CommentLoadParameter(CommonCommentLogManager.Type type)
        {
            CommentType = type;
        }
    }

    [UnityEngine.SerializeField]
    private FriendMessageManager friendMessageManager;

    private CommandButton checkAllButton, messageButton, deleteMessageButton;

    private void Start()
    {
        startConnection();
    }

    private void startConnection()
    {
        var request = makeSceneRequest<ResGreetingHistory>();
        // createPage runs only on a successful response, so no page is built otherwise.
        request.OnSuccess += createPage;
        StartCoroutine(request.Connect());
    }

    private void createPage(ResGreetingHistory res)
    {
        buttonGroupManager.AddButtonGroup(initTask, new Action<CommandButton>[]
        {
            button =>
            {
                button.Disable();
                // The user id is read through a lambda at tap time, so it follows whichever entry
                // is picked up then, not the one picked when the page was built.
                button.SetGreeting(() => listManager.PickupedData.UserId, friendMessageManager);
            },
            button =>
            {
                button.ChangeType(Title.CommentLog, CommandButton.Type.DeleteComment);
                button.Disable();
                button.ButtonTapped += () => confirmDeleteComment(deleteGreeting);
            }
        });

        buttonGroupManager.AddButtonGroup(initTask, new Action<CommandButton>[]
        {
            button =>
            {
                // Kept so onSelectChange and switchTab can relabel and enable this button later;
                // those overrides rely on these setup actions having run.
                checkAllButton = button;
                button.ChangeType(Title.FriendTop, CommandButton.Type.CheckAll);
                button.ChangeColor(CommandButton.Color.Blue);
                button.ButtonTapped += () =>
                {
                    // Acts as a toggle: with any selection it clears all checks, otherwise it
                    // checks every entry.
                    if (listManager.IsSelected()) listManager.RemoveCheckAll();
                    else listManager.CheckAll();
                };
            },
            button =>
            {
                messageButton = button;
                button.SetMessage(getSelectedUserIds, friendMessageManager, null);
            },
            button =>
            {
                deleteMessageButton = button;
                button.ChangeType(Title.CommentLog, CommandButton.Type.DeleteMessage);
                button.Disable();
                button.ButtonTapped += () => confirmDeleteComment(deleteMessage);
            }
        });

        initialize(res.historyList, res.messageList);
        
        // The list opens on greetings; the tab from the load parameter, if any, is applied
        // afterwards as a queued task.
        makeList(CommonCommentLogManager.Type.Greeting);

        startTask(() =>
        {
            var param = DonutsCore.Instance.LoadParameter;
            if (param != null)
            {
                // Assumes a non-null load parameter is a CommentLoadParameter; any other type
                // fails the cast.
                tabManager[(TabLocation)((CommentLoadParameter)param).CommentType].Select();
            }
        });
    }

    /// <summary>
    /// Distinct keeps one id per user, so selecting messages from users 5, 5 and 9 yields [5, 9].
    /// </summary>
    private List<long> getSelectedUserIds() =>
        listManager.GetSelectedData().Select(d => d.UserId).Distinct().ToList();

    protected override void onSelectChange(bool isSelected)
    {
        var type = isSelected ? CommandButton.Type.UncheckAll : CommandButton.Type.CheckAll;
        checkAllButton.ChangeType(Title.FriendTop, type);
        // Check-all stays disabled on an empty list, while the message and delete buttons follow
        // the selection alone.
        checkAllButton.IsEnabled = listManager.DataCount != 0;
        messageButton.IsEnabled = isSelected;
        deleteMessageButton.IsEnabled = isSelected;
    }

    protected override void onPickupChange() => buttonGroupManager.ToggleAll(listManager.IsPickuped());

    protected override void switchTab(CommonCommentLogManager.Type type)
    {
        base.switchTab(type);
        // After the base switch the button is reset to the check-all label and enabled only if the
        // new tab's list has entries.
        checkAllButton.ChangeType(Title.FriendTop, CommandButton.Type.CheckAll);
        checkAllButton.IsEnabled = listManager.DataCount != 0;
    }
}
