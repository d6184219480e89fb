/*
 * Copies one opponent's profile and battle record from an Enemy into a list entry. Callback holds
 * the action a node calls with its index when its detail button is tapped. Entries start
 * unselected and not picked up.
 */
using System;
using NetworkModel;

public class CollectEnemyListData : IListData
{
	public CollectEnemyListData(Enemy enemy, Action<int> callback)
	{
		IsSelected = false;
		IsPickuped = false;
		Callback = callback;

		UserId = enemy.userId;

		UserName = enemy.userName;
		Level = enemy.level;
		UserTypeId = enemy.userTypeId;
		FriendNum = enemy.friendNum;
		MaxFriendNum = enemy.maxFriendNum;
		WinNum = enemy.winNum;
		LoseNum = enemy.loseNum;
		ProfileCardId = enemy.profileCardId;
	}

	/// <summary>
	/// CollectEnemyNode calls this with its DataId without a null check before loading the other
	/// player's screen, so it must be set.
	/// </summary>
	public Action<int> Callback;

	#region IListData プロパティ

	/// <summary>
	/// 選択されているかどうか.
	/// </summary>
	public bool IsSelected
	{
		get;
		set;
	}

	/// <summary>
	/// ピックアップ中かどうか.
	/// </summary>
	public bool IsPickuped
	{
		get;
		set;
	}

	#endregion

	public long UserId
	{
		get;
		private set;
	}

	public long Level
	{
		get;
		private set;
	}

	public long UserTypeId
	{
		get;
		private set;
	}

	public long FriendNum
	{
		get;
		private set;
	}

	public long MaxFriendNum
	{
		get;
		private set;
	}

	public long WinNum
	{
		get;
		private set;
	}

	public long LoseNum
	{
		get;
		private set;
	}

	public long ProfileCardId
	{
		get;
		private set;
	}

	public string UserName
	{
		get;
		private set;
	}
}
