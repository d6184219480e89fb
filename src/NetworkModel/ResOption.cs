using Donuts.Network;
using Donuts.Datas;
namespace NetworkModel {
	/// <summary>オプション設定</summary>
	public class ResOption : BaseResponse {
		/// <summary> APIパス </summary>
		public static string ApiName = "option/result";
	}
}
