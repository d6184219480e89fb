using System.Collections.Generic;
using UnityEngine;

namespace Donuts.Network
{
	// The map goes as JSON object text ({"41":2}), escaped in Param(), raw in Signature().
	public class DictParam<TKey, TValue> : IParamElement
	{
		public string Key { get; private set; }
		private Dictionary<TKey, TValue> dict;

		public DictParam(string key, Dictionary<TKey, TValue> dict) {
			this.Key = key;
			// Copied, so later changes by the caller do not change what is sent.
			this.dict = new Dictionary<TKey, TValue>( dict );
		}

		public string Param() {
			return string.Format("{0}={1}", Key, WWW.EscapeURL( Signature() ));
		}

		public string Signature() { return MiniJSON.Json.Serialize( dict ); }

		public IList<KeyValuePair<string, string>> ToList() {
			var list = new List<KeyValuePair<string, string>> ();
			// One pair holding raw JSON, not URL-escaped.
			list.Add (new KeyValuePair<string, string> (Key, Signature ()));
			return list;
		}

		public object GetObject() {
			return this.dict;
		}
	}
}
