using System.Collections.Generic;
using UnityEngine;

namespace Donuts.Network
{
	// The values go as JSON array text ("[1,2]"), escaped in Param(), raw in Signature().
	public class ListParam<T> : IParamElement
	{
		public string Key { get; private set; }
		private List<T> values;

		/// <summary>
		/// ListParam("ids", 1, 2) sends [1,2].
		/// </summary>
		public ListParam(string key, params T[] values) {
			this.Key = key;
			// Copied, so later changes by the caller do not change what is sent.
			this.values = new List<T>( values );
		}

		public ListParam(string key, IEnumerable<T> values) {
			this.Key = key;
			this.values = new List<T>( values );
		}

		public string Param() {
			return string.Format("{0}={1}", Key, WWW.EscapeURL( Signature() ));
		}

		/// <summary>
		/// The JSON alone, without the key.
		/// </summary>
		public string Signature() { return MiniJSON.Json.Serialize( values ); }

		public IList<KeyValuePair<string, string>> ToList() {
			var list = new List<KeyValuePair<string, string>> ();
			list.Add (new KeyValuePair<string, string> (Key, Signature ()));
			return list;
		}

		public object GetObject() {
			return this.values;
		}
	}
}
