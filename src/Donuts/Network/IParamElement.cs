using System.Collections.Generic;

namespace Donuts.Network
{
	/// <summary>
	/// One request field. In the shown elements, Param() is escaped key=value and Signature() the
	/// unescaped value.
	/// </summary>
	public interface IParamElement
	{
		string Key { get; }
		string Param();
		string Signature();
		IList<KeyValuePair<string, string>> ToList();
		object GetObject();
	}
}
