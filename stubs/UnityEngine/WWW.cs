// Stand-in for Unity's WWW: starts on construction and runs on a Task; http(s) through HttpClient (POST when given
// data, with the headers), file:// URLs and bare paths read from disk (a missing file: error set, bytes empty).
// `yield return www` waits until isDone. The result getters wait for the request to end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private static readonly HttpClient client = new HttpClient();
		private const string Forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";

		private readonly string m_Url;
		private readonly CancellationTokenSource cancel = new CancellationTokenSource();
		private readonly Task task;
		private byte[] m_Bytes = new byte[0];
		private string m_Error;
		private Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			var token = cancel.Token;
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				task = Task.Run(() => Send(postData, headers, token));
			else
				task = Task.Run(() => ReadFile());
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return task.IsCompleted; } }
		/// <summary>
		/// Unity reports progress as the data arrives; here it jumps from 0 to 1 when the task
		/// ends.
		/// </summary>
		public float progress { get { return task.IsCompleted ? 1f : 0f; } }
		public float uploadProgress { get { return task.IsCompleted ? 1f : 0f; } }
		public override bool keepWaiting { get { return !task.IsCompleted; } }

		public string error { get { Wait(); return m_Error; } }
		public byte[] bytes { get { Wait(); return m_Bytes; } }
		public int size { get { Wait(); return m_Bytes.Length; } }
		public Dictionary<string, string> responseHeaders { get { Wait(); return m_ResponseHeaders; } }

		public string text
		{
			get
			{
				Wait();
				var b = m_Bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}

		// A new texture on each read, as in Unity: the decoded image, or a blank 2x2 when the bytes are no image.
		public Texture2D texture
		{
			get
			{
				var tex = new Texture2D(2, 2);
				tex.LoadImage(bytes);
				return tex;
			}
		}

		public Texture2D textureNonReadable { get { return texture; } }

		/// <summary>
		/// Unity builds a bundle from the downloaded bytes; this stub waits for the request and
		/// always gives null.
		/// </summary>
		public AssetBundle assetBundle { get { Wait(); return null; } }

		public void Dispose()
		{
			if (!task.IsCompleted) cancel.Cancel();
		}

		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }

		public static string EscapeURL(string s, Encoding e)
		{
			if (s == null) return null;
			var sb = new StringBuilder();
			foreach (var b in e.GetBytes(s))
			{
				if (b == 32) sb.Append('+');
				else if (b < 32 || b > 126 || Forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
				else sb.Append((char)b);
			}
			return sb.ToString();
		}

		private void Wait()
		{
			try { task.Wait(); } catch (AggregateException) { }
		}

		private void ReadFile()
		{
			string path = m_Url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? m_Url.Substring(7) : m_Url;
			if (!File.Exists(path) && File.Exists(Uri.UnescapeDataString(path))) path = Uri.UnescapeDataString(path);
			try
			{
				m_Bytes = File.ReadAllBytes(path);
			}
			catch (Exception)
			{
				m_Error = "Couldn't open file " + path;
			}
		}

		private async Task Send(byte[] postData, Dictionary<string, string> headers, CancellationToken token)
		{
			try
			{
				using (var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, m_Url))
				{
					if (postData != null)
					{
						request.Content = new ByteArrayContent(postData);
						request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					}
					if (headers != null)
					{
						foreach (var h in headers)
						{
							if (request.Headers.TryAddWithoutValidation(h.Key, h.Value) || request.Content == null) continue;
							request.Content.Headers.Remove(h.Key);
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
					using (var response = await client.SendAsync(request, token).ConfigureAwait(false))
					{
						m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						var got = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						got["STATUS"] = string.Format("HTTP/{0} {1} {2}", response.Version, (int)response.StatusCode, response.ReasonPhrase);
						foreach (var h in response.Headers) got[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						foreach (var h in response.Content.Headers) got[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						m_ResponseHeaders = got;
						if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (OperationCanceledException)
			{
				m_Error = "Request aborted";
			}
			catch (Exception e)
			{
				m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}
	}
}
