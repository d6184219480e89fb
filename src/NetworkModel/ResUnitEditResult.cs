/*
 * Unit edit response carrying the edited UserUnit under the unit/edit API name.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	/// <summary>
	/// ユニット編成結果
	/// </summary>
	public class ResUnitEditResult : BaseResponse
	{
		public static string ApiName = "unit/edit";		
		/// <summary>
		/// 編成されたユニット情報
		/// </summary>
		[JsonField]
		public UserUnit userUnit { get; private set; }
	}
}
