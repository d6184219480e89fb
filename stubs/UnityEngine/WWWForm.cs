// Stand-in for Unity's WWWForm: fields sent URL-encoded as application/x-www-form-urlencoded.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public WWWForm() { }

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public Dictionary<string, string> headers
		{
			get
			{
				var h = new Dictionary<string, string>();
				h["Content-Type"] = "application/x-www-form-urlencoded";
				return h;
			}
		}

		public byte[] data
		{
			get
			{
				var sb = new StringBuilder();
				for (int i = 0; i < fields.Count; i++)
				{
					if (i > 0) sb.Append('&');
					sb.Append(WWW.EscapeURL(fields[i].Key)).Append('=').Append(WWW.EscapeURL(fields[i].Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}
}
