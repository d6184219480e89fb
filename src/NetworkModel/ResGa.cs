namespace NetworkModel
{
	using Donuts;
	using Donuts.Datas;
	using System.Runtime.Serialization.Json;
	using Donuts.Network;
	using P31RestKit;
	using UnityEngine;
	
	public class ResGachaMain : BaseResponse
	{
		public static string ApiName = "gacha/main";
		
		[JsonField]public string cautionMessage{get;private set;}
		[JsonField]public UserStatusForGachaMain userStatus{get;private set;}
		[JsonField]public Gacha[] gachaList{get;private set;}

	}

	/// <summary>
	/// Gacha entry shown in the menu; the overrides below let shared GachaLikeItem code reach this
	/// reply's own path fields.
	/// </summary>
	public class Gacha : GachaLikeItem
	{
		[JsonField]public long category{get;private set;}
		[JsonField]public string bannerPath{get;private set;}
		[JsonField]public GachaDetail[] gachaDetails{get;private set;}
		[JsonField]public string menuBannerPath_normal{get;private set;}
		[JsonField]public string menuDescriptionPath{get;private set;}
	
		public override string MenuPath { get { return menuBannerPath_normal; } }
		public override string BannerPath { get { return bannerPath; } }
		/// <summary>
		/// Fixed file name, the same for every gacha, not sent by the server.
		/// </summary>
		public override string WebViewButtonPath { get { return "gacha_content_info.png"; } }
	}
	
	/// <summary>
	/// One way to draw from a gacha, such as a different payment type, cost or draw count.
	/// </summary>
	public class GachaDetail
	{
		[JsonField]public long gachaId{get;private set;}
		[JsonField]public long paymentType{get;private set;}
		[JsonField]public long usePoint{get;private set;}
		[JsonField]public long ticketItemId{get;private set;}
		[JsonField]public long continueNum{get;private set;}
		[JsonField]public string buttonPath_normal{get;private set;}
	}

	public class UserStatusForGachaMain
	{
		[JsonField]public long friendPoint{get;private set;}
	}

	/// <summary>
	/// A draw's result holds both the cards drawn and the updated user card and item state.
	/// </summary>
	public class ResGachaResult : BaseResponse
	{
		public static string ApiName = "gacha/result";
		
		[JsonField]public UserStatusForGachaResult userStatus{get;private set;}
		[JsonField]public GetCard[] getCardList{get;private set;}
		[JsonField]public UserCard[] userCardList{get;private set;}
		[JsonField]public UserCardPotential[] userCardPotential{get;private set;}
		[JsonField]public UserItem userItem{get;private set;}
		[JsonField]public string popupMessage{get;private set;}
	}
	/// <summary>
	/// One drawn card; Master and Texture stay null until PreLoad has run and its queued load has
	/// finished.
	/// </summary>
	public class GetCard
	{
		[JsonField]public long cardId{get;private set;}
		[JsonField]public bool newFlg{ get; private set;}

		public CardMaster Master { get; private set; }
		public Texture2D Texture { get; private set; }

		/// <summary>
		/// Master is set at once, but Texture is only set later, when the task queue runs the load
		/// callback.
		/// </summary>
		public void PreLoad(TaskQueue task)
		{
			// If cardId has no master row, Master is null and the next line throws.
			Master = CardMaster.GetByPK(cardId);
			task.EnqueueLoadTexture(Master.GetCardFileName(), tex => Texture = tex);
		}
	}
	
	public class UserStatusForGachaResult
	{
		[JsonField]public long coin{get;private set;}
		[JsonField]public long friendPoint{get;private set;}
		[JsonField]public long cardNum{get;private set;}
	}
}
