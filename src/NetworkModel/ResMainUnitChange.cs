/*
 * Response whose ApiName is unit/main. It declares no JSON fields of its own.
 */
using Donuts.Network;

namespace NetworkModel
{
	public class ResMainUnitChange : BaseResponse
	{
        public static string ApiName =  "unit/main";
    }
}
