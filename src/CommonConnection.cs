/*
 * Sends a sell request for the given user card ids. On success it removes those cards from the
 * player, copies the returned status onto the player's status and then calls the optional
 * callback.
 */
using UnityEngine;
using Donuts.Network;
using Donuts.Common;
using Donuts.Network.Attribute;
using System;

public class CommonConnection : SingletonMonoBehaviour<CommonConnection>
{
  public void SellCards(Action<NetworkModel.ResSellResult> callback, params long[] userCardIds)
  {
    var connection = SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResSellResult>(
      new ListParam<long>("userCardId", userCardIds));

    connection.OnSuccess += res =>
      {
        SingletonBase<Player>.Instance.RemoveCards(userCardIds);
        Copier.CopyProperty(res.userStatus, SingletonBase<Player>.Instance.UserStatus);

        if (callback != null)
        {
          callback(res);
        }
      };

    StartCoroutine(connection.Connect());
  }
}
