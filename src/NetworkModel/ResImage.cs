namespace NetworkModel
{
	using Donuts;
	using Donuts.Datas;
	using System.Runtime.Serialization.Json;
	using Donuts.Network;
	using P31RestKit;
	using UnityEngine;
	
	
	/// <summary>
	/// Only the path is returned; the image is loaded separately.
	/// </summary>
	public class ResImage : BaseResponse
	{
		public static string ApiName = "image/result";
		[JsonField] public string imgPath { get; private set; }
	}
}
