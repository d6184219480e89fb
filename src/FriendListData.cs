/*
 * Holds one friend list row: the network friend record, the list type it appears in and its
 * profile card master. It also holds a request ID or a relation, read from the derived record that
 * only some list types carry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using Donuts;
using Donuts.Master;


/// <summary>
/// Data of WholeListManager type FreindList.
/// </summary>
public class FriendListData : IListData
{
    public bool IsSelected { get; set; }

    public bool IsPickuped { get; set; }

    public bool IsSelectable { get; set; }

    public NetworkModel.Friend Data { get; private set; }

    public FriendListType type { get; private set; }

    public CardMaster Master { get; private set; }

    /// <summary>
    /// FriendRequestId.
    /// For FriendListUI: RequestSituation, Notice
    /// </summary>
    public long FriendRequestId { get; private set; }

    /// <summary>
    /// User Relation.
    /// For FriendListUI: Search.
    /// </summary>
    public RelationType RelationType { get; private set; }

    /// <summary>
    /// Configure Data.
    /// </summary>
    public FriendListData(NetworkModel.Friend data, FriendListType listType)
    {
        IsSelected = false;
        IsPickuped = false;
        IsSelectable = true;

        Data = data;
        type = listType;
        Master = CardMaster.GetOrDefault(data.profileCardId);
        // These list types carry a FriendRequest record, which supplies the request ID. Other list
        // types leave FriendRequestId at 0.
        if (type == FriendListType.RequestSituation || type == FriendListType.Notice)
        {
            FriendRequestId = (data as NetworkModel.FriendRequest).friendRequestId;
        }
        else if (type == FriendListType.Search)
        {
            // The search relation is converted through int into the RelationType enum, which
            // FriendNode reads to show a waiting mark.
            RelationType = (RelationType)(int)(data as NetworkModel.Search).relationType;
        }
    }
}
