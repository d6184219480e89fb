using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Data of the idol partner list.
/// </summary>
public class IdolPartnerListData : IListData
{
    public bool IsSelected { get; set; }

    public bool IsPickuped { get; set; }

    /// <summary>
    /// Holds one user card for each list row.
    /// </summary>
    public NetworkModel.UserCard Card { get; set; }

    /// <summary>
    /// Configure Data.
    /// </summary>
    public IdolPartnerListData(NetworkModel.UserCard card)
    {
        Card = card;
    }
}
