/*
 * Turns a JSON response into envelope fields plus a typed payload model, and checks its signature.
 * Parse stores the raw dictionary in dic, which IsValidResponse reads, so Parse must be called
 * first.
 */
using Donuts;
using Donuts.Common;
using Donuts.Datas;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Donuts.Network
{
	public class ResponseTop<T> where T : BaseResponse
	{
		private Dictionary<string, object> dic;

		[JsonField]
		public Error error
		{
			get;
			private set;
		}

		[JsonField]
		public long ts
		{
			get;
			private set;
		}

		[JsonField]
		public long pid
		{
			get;
			private set;
		}

		[JsonField]
		public long rev
		{
			get;
			private set;
		}

		[JsonField]
		public string sig
		{
			get;
			private set;
		}

		[JsonField]
		public NetworkModel.Tutorial tutorial
		{
			get;
			private set;
		}

		public T Model
		{
			get;
			private set;
		}

		public ResponseTop()
		{
		}

		public static ResponseTop<T> Parse(string response)
		{
			Dictionary<string, object> json = (Dictionary<string, object>)Json.Parse(response);
			ResponseTop<T> responseTop = (ResponseTop<T>)Json.Parse(typeof(ResponseTop<T>), json);
			responseTop.dic = json;
			Utility.SetUnixTime(responseTop.ts);
			string name = typeof(T).Name;
			// Drops the first three characters of the type name and lowercases the fourth, so a
			// type named ResItem reads the key "item"; names need at least four characters.
			name = string.Concat(new object[] { char.ToLower(name[3]), name.Substring(4) });
			if (json.ContainsKey(name))
			{
				responseTop.Model = Json.Parse<T>((IDictionary)json[name]);
			}
			return responseTop;
		}

		public bool IsValidResponse(string sigKey)
		{
			// The sig entry is taken out of the stored dictionary so it is not part of the signed
			// string.
			dic.Remove("sig");
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<string, object> keyValuePair in dic.OrderBy<KeyValuePair<string, object>, string>((KeyValuePair<string, object> e) => e.Key))
			{
				Type type = keyValuePair.Value.GetType();
				string str = keyValuePair.Value.ToString();
				if (type == typeof(bool))
				{
					str = (!(str == "True") ? "0" : "1");
				}
				else if (!type.IsPrimitive)
				{
					str = Json.Stringify((IDictionary)keyValuePair.Value);
				}
				pairs.Add(string.Format("{0}={1}", keyValuePair.Key, str));
			}
			// Pairs are sorted by key and joined with &, for example pid=5&ts=10, then unescaped,
			// with newlines and slashes re-escaped, before being signed with sigKey and compared
			// with sig.
			return sig == NetworkUtil.MakeSignature(sigKey, Regex.Unescape(string.Join("&", pairs.ToArray())).Replace("\n", "\\n").Replace("/", "\\/"));
		}
	}
}
