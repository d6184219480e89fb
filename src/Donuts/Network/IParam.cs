using System.Collections.Generic;

namespace Donuts.Network
{
	/// <summary>
	/// Collects the elements of one request and gives them as request text and as signing text.
	/// </summary>
	public interface IParam
	{
		void AddParam( IParamElement elem );
		IList< IParamElement > ToList();
		string Param();
		string Signature();
	}
}
