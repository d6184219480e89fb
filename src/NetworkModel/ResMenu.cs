/*
 * Response model for the "menu" API: three boolean flags marked JsonField, privately settable,
 * with the API path kept in ApiName.
 */
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel {
	public class ResMenu : BaseResponse {
		[JsonField]
		public bool userStatusPoint { get; private set; }

		[JsonField]
		public bool friendRequest { get; private set; }

		[JsonField]
		public bool libraryNewCard { get; private set; }

		public static string ApiName = "menu";
	}
}
