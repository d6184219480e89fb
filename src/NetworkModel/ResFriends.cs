namespace NetworkModel
{
	using Donuts;
	using Donuts.Datas;
	using System.Runtime.Serialization.Json;
	using Donuts.Network;
	using P31RestKit;
	using UnityEngine;
	
	/// <summary>
	/// Shared base for the friend replies that carry the current friend count and the notice flag
	/// beside their own list.
	/// </summary>
	public class ResFriendBase : BaseResponse
	{
		[JsonField]public long friendNum{get;private set;}
		[JsonField]public bool friendNotice{get;private set;}
	}
	
	public class ResFriend : ResFriendBase
	{
		/// <summary>
		/// Endpoint path for this reply; each reply type keeps its path in a static ApiName field.
		/// </summary>
		public static string ApiName = "friend/list";

		[JsonField]public long maxFriendNum{get;private set;}
		[JsonField]public Friend[] friendList{get;private set;}
	}
	/// <summary>
	/// One user entry, reused as the base of FriendRequest and Search so those lists carry the same
	/// profile fields.
	/// </summary>
	public class Friend
	{
		[JsonField]public long userId{get;private set;}
		[JsonField]public string userName{get;private set;}
		[JsonField]public long level{get;private set;}
		[JsonField]public long friendNum{get;private set;}
		[JsonField]public long maxFriendNum{get;private set;}
		[JsonField]public long winNum{get;private set;}
		[JsonField]public long loseNum{get;private set;}
		[JsonField]public long profileCardId{get;private set;}
		[JsonField]public string loginSituation{get;private set;}
	}
	/// <summary>
	/// Pending friend notices; entries are FriendRequest so each carries the id needed to answer
	/// it.
	/// </summary>
	public class ResFriendNotice : ResFriendBase
	{
		public static string ApiName = "friend/notice/list";

		[JsonField]public FriendRequest[] noticeList{get;private set;}
	}
	/// <summary>
	/// Dropping a friend returns the updated point status rather than a new list.
	/// </summary>
	public class ResFriendRelease : BaseResponse
	{
		public static string ApiName = "friend/release";

		[JsonField]public UserStatusForPointChange userStatus{get;private set;}
	}
	public class ResFriendRequest : BaseResponse
	{
		public static string ApiName = "friend/request/result";

		[JsonField]public RequestForFriendRequest[] requestList{get;private set;}
		
	}
	/// <summary>
	/// Pairs a target user with the request id created for them; one entry per request sent.
	/// </summary>
	public class RequestForFriendRequest
	{
		[JsonField]public long userId{get;private set;}
		[JsonField]public long friendRequestId{get;private set;}
	}
	public class ResFriendRequestList : ResFriendBase
	{
		public static string ApiName = "friend/request/list";

		[JsonField]public FriendRequest[] requestList{get;private set;}
	}
	
	/// <summary>
	/// A Friend plus the request id that identifies this pending request.
	/// </summary>
	public class FriendRequest : Friend
	{
		[JsonField]public long friendRequestId{get;private set;}
	}
	
	public class ResFriendSearch : BaseResponse
	{
		public static string ApiName = "friend/search";
		
		[JsonField]public Search[] searchList{get;private set;}
	}
	/// <summary>
	/// Search hit; relationType comes as a raw number and is not mapped to any type here.
	/// </summary>
	public class Search : Friend
	{
		[JsonField]public long relationType{get;private set;}
	}
	
}
