namespace NetworkModel
{
	using Donuts;
	using Donuts.Datas;
	using System.Runtime.Serialization.Json;
	using Donuts.Network;
	using P31RestKit;
	using UnityEngine;
	
	/// <summary>
	/// Detail for one character: intimacy and fan counts, each with its cap, plus that character's
	/// cards.
	/// </summary>
	public class ResLibraryCharacter : BaseResponse
	{
		public static string ApiName = "library/detail";
		
		[JsonField]public long intimatePoint{get;private set;}
		[JsonField]public long maxIntimatePoint{get;private set;}
		[JsonField]public long fanNum{get;private set;}
		[JsonField]public long maxFanNum{get;private set;}
		[JsonField]public LibraryCard[] libraryCardList{get;private set;}
	}
	/// <summary>
	/// displayFlg and newFlg are separate: a card can be displayed without being new.
	/// </summary>
	public class LibraryCard
	{
		[JsonField]public long cardId{get;private set;}
		[JsonField]public bool displayFlg{get;private set;}
		[JsonField]public bool newFlg{get;private set;}
	}
	
	/// <summary>
	/// userLibraryNum out of totalLibraryNum gives the completion count, for example 12 of 40.
	/// </summary>
	public class ResLibraryMain : BaseResponse
	{
		public static string ApiName = "library/main";
		
		[JsonField]public long userLibraryNum{get;private set;}
		[JsonField]public long totalLibraryNum{get;private set;}
		[JsonField]public LibraryCharacter[] libraryCharacterList{get;private set;}
	}
	public class LibraryCharacter
	{
		[JsonField]public long characterId{get;private set;}
		[JsonField]public bool newFlg{get;private set;}
	}
}
