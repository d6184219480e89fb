namespace NetworkModel
{
	using Donuts;
	using Donuts.Datas;
	using System.Runtime.Serialization.Json;
	using Donuts.Network;
	using P31RestKit;
	using UnityEngine;
	
	
	/// <summary>
	/// Training result; levelUp holds the before values and the gains.
	/// </summary>
	public class ResGroupLessonResult : BaseResponse
	{
		public static string ApiName = "produce/group/result";
		
		[JsonField]public LevelUp levelUp{get;private set;}
		[JsonField]public UserCard userCard{get;private set;}
		[JsonField]public UserStatusForGroupLessonResult userStatus{get;private set;}
	}

	public class UserStatusForGroupLessonResult
	{
		[JsonField]public long money{get;private set;}
		[JsonField]public long cardNum{get;private set;}
	}
	/// <summary>
	/// Each stat comes as a before value and a gain: beforeLevel 4 with upLevel 2 gives level 6.
	/// </summary>
	public class LevelUp
	{
		[JsonField]public long upLevel{get;private set;}
		[JsonField]public long beforeLevel{get;private set;}
		[JsonField]public long addExp{get;private set;}
		[JsonField]public long beforeExp{get;private set;}
		[JsonField]public long addHp{get;private set;}
		[JsonField]public long beforeHp{get;private set;}
		[JsonField]public long addAtk{get;private set;}
		[JsonField]public long beforeAtk{get;private set;}
		
	}
}
