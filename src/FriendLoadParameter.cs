/*
 * Scene load parameter holding a user id and a friend list type, both fixed at construction.
 */
using UnityEngine;

public class FriendLoadParameter : ISceneLoadParameter {
	public FriendListType ListType { get; private set; }
	public long UserId { get; private set; }

	public FriendLoadParameter(long userId, FriendListType listType) {
		ListType = listType;
		UserId = userId;
	}
}
