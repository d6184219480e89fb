namespace NetworkModel
{
	using Donuts;
	using Donuts.Datas;
	using System.Runtime.Serialization.Json;
	using Donuts.Network;
	using P31RestKit;
	using UnityEngine;
	
	
	/// <summary>
	/// Greeting result; the friend point fields report what this greeting earned.
	/// </summary>
	public class ResGreeting : BaseResponse
	{
		public static string ApiName = "greeting/result";
		
		[JsonField]public long greetingHistoryId{get;private set;}
		[JsonField]public long getFriendPoint{get;private set;}
		[JsonField]public long commentGetFriendPoint{get;private set;}
		
	}
	
	public class ResGreetingComment : BaseResponse
	{
		public static string ApiName = "greeting/comment/result";
		
		[JsonField]public long getFriendPoint{get;private set;}
	}
	public class ResGreetingCommentDelete : BaseResponse
	{
		public static string ApiName = "greeting/comment/delete";
	}
	
	/// <summary>
	/// History and message lists come back together in one reply.
	/// </summary>
	public class ResGreetingHistory : BaseResponse
	{
		public static string ApiName = "greeting/history";
		
		[JsonField]public History[] historyList{get;private set;}
		[JsonField]public Message[] messageList{get;private set;}
	}

	/// <summary>
	/// Message and History share a shape but differ in the date field and id name, so they stay
	/// separate types.
	/// </summary>
	public class Message
	{
		[JsonField]public long userId{get;private set;}
		[JsonField]public string userName{get;private set;}
		[JsonField]public string comment{get;private set;}
		[JsonField]public string messageDate{get;private set;}
		[JsonField]public long profileCardId{get;private set;}
		[JsonField]public long messageHistoryId{get;private set;}
	}
	
	public class History
	{
		[JsonField]public long userId{get;private set;}
		[JsonField]public string userName{get;private set;}
		[JsonField]public string comment{get;private set;}
		[JsonField]public string greetingDate{get;private set;}
		[JsonField]public long profileCardId{get;private set;}
		[JsonField]public long greetingHistoryId{get;private set;}
	}

}
