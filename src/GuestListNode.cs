/*
 * Shows one guest with name, padded level, friend point badge, friend icon and group leader icons.
 * Tapping the node or its button picks the node up and passes the guest to
 * GuestListManager.Decide.
 */
using UnityEngine;
using UnityEngine.UI;

using Donuts;

/// <summary>
/// ListManager controller for FriendCallNode.uGUI.
/// </summary>
public class GuestListNode : ListNodeBase<GuestListData, GuestListManager, GuestScrollList>
{
    [SerializeField]
    Button self = null;

    [SerializeField]
    LiveStageIcon[] icons = null;

    /// <summary>
    /// The user's name.
    /// </summary>
    [SerializeField]
    Text friendName = null;

    /// <summary>
    /// The user's level.
    /// </summary>
    [SerializeField]
    Text level = null;

    [SerializeField]
    Image friendIcon = null;

    [SerializeField]
    Image friendPoint = null;

    /// <summary>
    /// Choice decision button.
    /// </summary>
    [SerializeField]
    Button button = null;

    [SerializeField]
    Sprite friendPointSprite10 = null;
    [SerializeField]
    Sprite friendPointSprite20 = null;

    /// <summary>
    /// Maintained data.
    /// </summary>
    GuestListData data;

    new void Awake()
    {
        base.Awake();

        button.onClick.AddListener(() =>
        {
            Pickup();
            listManager.Decide(data.Data, this.gameObject);
        });

        button.AddTapSE();
        // The node's own button shares the decision button's click event, so either tap runs the
        // same listener.
        self.onClick = button.onClick;
    }

    /// <summary>
    /// Update Data.
    /// </summary>
    public override void ChangeData(int dataId, IListData iData)
    {
        data = (GuestListData)iData;
        this.DataId = dataId;

        friendName.text = data.Data.userName;
        // The level is right-aligned in three characters; for example, level 7 becomes "Lv.  7".
        level.text = "Lv." + data.Data.level.ToString().PadLeft(3);

        if (data.Data.friendPoint == 0)
        {
            friendPoint.enabled = false;
        }
        else
        {
            // Any nonzero value other than 10 shows the 20-point sprite; a value of 5 would show
            // it too.
            friendPoint.sprite = data.Data.friendPoint == 10 ? friendPointSprite10 : friendPointSprite20;
            friendPoint.enabled = true;
        }

        // There is one icon per serialized slot, so groupLeaderList needs at least icons.Length
        // entries.
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i].SetData(data.Data.groupLeaderList[i], data.ChartType);
        }
        friendIcon.enabled = data.Data.IsFriend;
    }

    public void OnLongTap()
    {
        LiveSkillPopup.CreateInstance(data.Data.groupLeaderList, data.ChartType, false);
    }
}
