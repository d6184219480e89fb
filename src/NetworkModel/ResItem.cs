namespace NetworkModel
{
	using Donuts;
	using Donuts.Datas;
	using System.Runtime.Serialization.Json;
	using Donuts.Network;
	using P31RestKit;
	using UnityEngine;
	
	public class ResItemMain : BaseResponse
	{
		public static string ApiName = "item/main";

		[JsonField]public bool staminaRecovery{get;private set;}
		[JsonField]public bool charismaRecovery{get;private set;}
		
	}

	/// <summary>
	/// Item use on a card: addPotential is the gain on top of beforePotential, and the two flags
	/// report side effects.
	/// </summary>
	public class ResItemProduceResult : BaseResponse
	{
		public static string ApiName = "produce/item/result";
		
		[JsonField]public long addPotential{get; private set;}
		[JsonField]public long beforePotential{get; private set;}
		[JsonField]public bool changeType{get; private set;}
		[JsonField]public bool getSkill{get; private set;}
		[JsonField]public UserCardPotential userCardPotential{get;private set;}
		[JsonField]public UserItem userItem{get; private set;}
	}
}
