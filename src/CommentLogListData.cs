/*
 * Wraps either a greeting history entry or a message entry in one row type for the comment log
 * list. Both constructors copy the user, text, date, profile card and history ID into read-only
 * properties, so the list can show both kinds the same way.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

using Donuts;
using Donuts.Master;


/// <summary>
/// CommentLogListData.
/// </summary>
public class CommentLogListData : IListData
{
    public bool IsSelected { get; set; }

    public bool IsPickuped { get; set; }

    /// <summary>
    /// Records which network model the row came from. CommentLogNode compares it with
    /// NetworkModel.Message to decide whether the check mark may show.
    /// </summary>
    public Type Type { get; private set; }

    /// <summary>
    /// User ID.
    /// </summary>
    public long UserId { get; private set; }

    /// <summary>
    /// User name.
    /// </summary>
    public string UserName { get; private set; }

    /// <summary>
    /// Comment text.
    /// </summary>
    public string Text { get; private set; }

    /// <summary>
    /// Comment date.
    /// </summary>
    public string Date { get; private set; }
    
    /// <summary>
    /// Profile card ID.
    /// </summary>
    public long ProfileCardId { get; private set; }

    /// <summary>
    /// Comment log ID..
    /// </summary>
    public long CommentHistoryId { get; private set; }
    
    public CommentLogListData(NetworkModel.History history)
    {
        Type = typeof(NetworkModel.History);
        UserId = history.userId;
        UserName = history.userName;
        Text = history.comment;
        Date = history.greetingDate;
        ProfileCardId = history.profileCardId;
        // A greeting history ID goes into the same property that a message uses for its message
        // history ID; Type tells the two apart.
        CommentHistoryId = history.greetingHistoryId;
    }

    public CommentLogListData(NetworkModel.Message message)
    {
        Type = typeof(NetworkModel.Message);
        UserId = message.userId;
        UserName = message.userName;
        Text = message.comment;
        Date = message.messageDate;
        ProfileCardId = message.profileCardId;
        CommentHistoryId = message.messageHistoryId;
    }
}
