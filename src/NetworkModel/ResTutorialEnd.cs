/*
 * Tutorial completion response with no fields beyond its API name.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
    // チュートリアル完了結果情報
    public class ResTutorialEnd : BaseResponse
    {
		public static string ApiName = "tutorial/end";
    }
}
