using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スカウトで出会った他ユーザへのフレンド申請ボタン（関係がない時だけ押せる）
/// </summary>
public class ScoutFriendRequest : FriendRequestManager
{
	[SerializeField]
	private Button requestButton;

	private long userId;

	public void SetUserData(long userId, long relationType)
	{
		this.userId = userId;
		requestedMessage = MessageID.ScoutFriendRequestResult;

		requestButton.interactable = (RelationType)relationType == RelationType.NoRelation;
		// SetUserData can run again on the same button; clearing first keeps one tap from sending
		// more than one request.
		requestButton.onClick.RemoveAllListeners();
		requestButton.onClick.AddListener(() =>
		{
			SoundManager.Instance.PlaySE(SE.ButtonTap, false);
			FriendRequestCorrespond(new List<long> { this.userId }, res =>
			{
				requestButton.interactable = false;
			}, requestedMessage);
		});
	}
}
