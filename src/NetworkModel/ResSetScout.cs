namespace NetworkModel
{
	using Donuts;
	using Donuts.Datas;
	using System.Runtime.Serialization.Json;
	using Donuts.Network;
	using P31RestKit;
	using UnityEngine;
	
	/// <summary>
	/// Reply to the first transfer step; its fields are passed on as they are, without being read
	/// here.
	/// </summary>
	public class ResFirstInheriting : BaseResponse
	{
		public static string ApiName = "inheriting/first";
		
		[JsonField]public string ivs{get;private set;}
		[JsonField]public string eud{get;private set;}
		[JsonField]public long pid{get;private set;}
		[JsonField]public long requestId{get;private set;}
	}

	/// <summary>
	/// Reply to first setup, with the same ivs and eud fields as the transfer reply.
	/// </summary>
	public class ResFirstSetup : BaseResponse
	{
		public static string ApiName = "setup/first";
		
		[JsonField]public string ivs{get;private set;}
		[JsonField]public string eud{get;private set;}
		[JsonField]public long tpid{get;private set;}
	}

}
