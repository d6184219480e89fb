using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
	/// <summary>
	/// セットアップ完了レスポンス
	/// </summary>
	public class ResSetupComp : BaseResponse
	{
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "setup/comp";
	}
}
