// Stand-in for the game's server: answers each API path of the client from responses/<api path>.json,
// in the shape ResponseTop<T>.Parse reads, signed as ResponseTop.IsValidResponse checks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GameServer
{
	public static class Program
	{
		static string root;
		static JsonObject conf;
		static readonly object gate = new object();
		// The one account and its tutorial state; setup/first restarts the tutorial, unless
		// GAME_SERVER_TUTORIAL_DONE=1: then a new account starts with the tutorial finished.
		static bool tutorialDone;
		static List<long> tutorialOrder;
		static long pid;
		static string uuid;
		static bool tutorialFlg;
		static long tutorialId;
		// GAME_SERVER_STATE=file keeps the tutorial state across restarts (the start keeps it beside the device).
		static string stateFile;

		public static void Main(string[] args)
		{
			string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			if (string.IsNullOrEmpty(port)) port = "8080";
			root = Environment.GetEnvironmentVariable("GAME_SERVER_RESPONSES");
			if (string.IsNullOrEmpty(root)) root = Path.Combine(AppContext.BaseDirectory, "responses");
			conf = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(root, "_server.json")));
			pid = (long)conf["pid"];
			uuid = (string)conf["uuid"];
			tutorialFlg = (bool)conf["tutorial"]["tutorialFlg"];
			tutorialId = (long)conf["tutorial"]["tutorialId"];
			tutorialDone = Environment.GetEnvironmentVariable("GAME_SERVER_TUTORIAL_DONE") == "1";
			tutorialOrder = conf["tutorialOrder"].AsArray().Select(n => (long)n).ToList();
			stateFile = Environment.GetEnvironmentVariable("GAME_SERVER_STATE");
			if (!string.IsNullOrEmpty(stateFile) && File.Exists(stateFile)) {
				var state = JsonNode.Parse(File.ReadAllText(stateFile));
				tutorialFlg = (bool)state["tutorialFlg"];
				tutorialId = (long)state["tutorialId"];
			}

			var builder = WebApplication.CreateSlimBuilder();
			builder.Logging.SetMinimumLevel(LogLevel.Warning);
			builder.WebHost.UseUrls("http://127.0.0.1:" + port);
			var app = builder.Build();
			app.Run(Handle);
			app.Start();
			Console.WriteLine("GameServer listening on " + string.Join(" ", app.Urls));
			app.WaitForShutdown();
		}

		static async Task Handle(HttpContext ctx)
		{
			var form = new Dictionary<string, string>(StringComparer.Ordinal);
			foreach (var kv in ctx.Request.Query) form[kv.Key] = kv.Value.ToString();
			string body;
			using (var reader = new StreamReader(ctx.Request.Body, Encoding.UTF8)) body = await reader.ReadToEndAsync();
			foreach (var kv in QueryHelpers.ParseQuery(body)) form[kv.Key] = kv.Value.ToString();

			string api = ctx.Request.Path.Value.Trim('/');
			// A file's own path (a voice pack, voice/<name>.acb) answers with the file as it is.
			string raw = Path.Combine(root, api);
			if (Path.HasExtension(api) && !api.Contains("..") && File.Exists(raw)) {
				Console.WriteLine(ctx.Request.Method + " " + ctx.Request.Host + "/" + api + " -> file");
				await ctx.Response.SendFileAsync(raw);
				return;
			}
			string text;
			lock (gate) text = Answer(api, form);
			Console.WriteLine(ctx.Request.Method + " " + ctx.Request.Host + "/" + api + (text.Contains("\"error\":") ? " -> error" : " -> ok"));
			ctx.Response.ContentType = "application/json; charset=utf-8";
			await ctx.Response.WriteAsync(text);
		}

		static string Answer(string api, Dictionary<string, string> form)
		{
			string key = SigKey(api, form);
			string file = Path.Combine(root, api + ".json");
			// In the tutorial a step's own file (<api>.<step>.json) answers where there is one.
			string stepFile = Path.Combine(root, api + "." + tutorialId + ".json");
			if (tutorialFlg && File.Exists(stepFile)) file = stepFile;
			JsonObject data = null;
			if (api.Length > 0 && !api.Contains("..") && !api.StartsWith("_") && File.Exists(file))
				data = (JsonObject)JsonNode.Parse(File.ReadAllText(file));
			if (data == null)
				return Respond(key, Error((long)conf["unknownErrorCode"], "unknown API: " + api), null);

			JsonNode step;
			if (data.TryGetPropertyValue("_tutorialStart", out step)) {
				tutorialFlg = !tutorialDone;
				tutorialId = tutorialDone ? 0 : (long)step;
			}
			// Steps move on in the order the client plays them (tutorialOrder), never back.
			if (data.TryGetPropertyValue("_tutorial", out step) && tutorialFlg) {
				long next = (long)step;
				if (next == 0) tutorialFlg = false;
				if (next == 0 || tutorialOrder.IndexOf(next) > tutorialOrder.IndexOf(tutorialId)) tutorialId = next;
			}
			string text = Respond(key, data, Vars(api));
			// "_tutorialNext": the answer shows the step it was asked in, then the step moves to the next one in tutorialOrder.
			int at = tutorialOrder.IndexOf(tutorialId);
			if (data.ContainsKey("_tutorialNext") && tutorialFlg && at >= 0 && at + 1 < tutorialOrder.Count)
				tutorialId = tutorialOrder[at + 1];
			if (!string.IsNullOrEmpty(stateFile))
				File.WriteAllText(stateFile, "{\"tutorialFlg\":" + (tutorialFlg ? "true" : "false") + ",\"tutorialId\":" + tutorialId + "}");
			return text;
		}

		static Dictionary<string, string> Vars(string api)
		{
			var vars = new Dictionary<string, string>();
			vars["$pid"] = pid.ToString(CultureInfo.InvariantCulture);
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			vars["$now"] = now.ToString(CultureInfo.InvariantCulture);
			vars["$later"] = (now + 86400).ToString(CultureInfo.InvariantCulture);
			if (api == "setup/first" || api == "inheriting/first") {
				string iv, enc;
				Encrypt(uuid, out iv, out enc);
				vars["$eud"] = Quote(enc);
				vars["$ivs"] = Quote(iv);
			}
			return vars;
		}

		static JsonObject Error(long code, string message)
		{
			var e = new JsonObject();
			e["errorCode"] = code;
			e["errorMessage"] = message;
			var o = new JsonObject();
			o["error"] = e;
			return o;
		}

		// The response: the file's members (not the "_" directives) beside ts, pid, rev and tutorial.
		static string Respond(string key, JsonObject data, Dictionary<string, string> vars)
		{
			var top = new Dictionary<string, string>();
			top["ts"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
			top["pid"] = pid.ToString(CultureInfo.InvariantCulture);
			top["rev"] = ((long)conf["rev"]).ToString(CultureInfo.InvariantCulture);
			var tutorial = new JsonObject();
			tutorial["tutorialFlg"] = tutorialFlg;
			tutorial["tutorialId"] = tutorialId;
			top["tutorial"] = Write(tutorial, vars);
			foreach (var kv in data)
				if (!kv.Key.StartsWith("_")) top[kv.Key] = Write(kv.Value, vars);

			// IsValidResponse: key=value in key order, booleans as 1/0, objects as their JSON text.
			var signed = top.OrderBy(kv => kv.Key).Select(kv => kv.Key + "=" + (kv.Value == "true" ? "1" : kv.Value == "false" ? "0" : kv.Value));
			string text = Regex.Unescape(string.Join("&", signed)).Replace("\n", "\\n").Replace("/", "\\/");
			top["sig"] = Quote(Sign(key, text));
			return "{" + string.Join(",", top.Select(kv => Quote(kv.Key) + ":" + kv.Value)) + "}";
		}

		// The request's key: the bare binary hash before an account is known, or hash&uuid after.
		// The request's own sig tells which one the client used; without a match the path decides.
		static string SigKey(string api, Dictionary<string, string> form)
		{
			string bare = (string)conf["binaryHash"];
			string full = bare + "&" + uuid;
			string sig;
			if (form.TryGetValue("sig", out sig)) {
				string text = string.Join("&", form.Where(kv => kv.Key != "sig").OrderBy(kv => kv.Key, StringComparer.Ordinal)
					.Select(kv => kv.Key + "=" + kv.Value));
				if (Sign(full, text) == sig) return full;
				if (Sign(bare, text) == sig) return bare;
				Console.WriteLine("request signature matches no key: " + api);
			}
			return api == "inspection" || api == "setup/first" || api == "inheriting/first" ? bare : full;
		}

		static string Sign(string key, string text)
		{
			using (var h = new HMACSHA1(Encoding.UTF8.GetBytes(key)))
				return string.Concat(h.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
		}

		// TripleDES CBC/PKCS7; key = UTF-8 bytes cut or zero-padded to 24; iv and data Base64.
		static void Encrypt(string plain, out string iv, out string data)
		{
			var key = new byte[24];
			var raw = Encoding.UTF8.GetBytes((string)conf["encKey"]);
			Array.Copy(raw, key, Math.Min(raw.Length, 24));
			using (var des = TripleDES.Create()) {
				des.Key = key;
				des.GenerateIV();
				iv = Convert.ToBase64String(des.IV);
				data = Convert.ToBase64String(des.EncryptCbc(Encoding.UTF8.GetBytes(plain), des.IV, PaddingMode.PKCS7));
			}
		}

		// JSON text as MiniJSON.Json.Serialize writes it, so the client's re-serialisation matches:
		// no spaces, members in file order, integers as is, reals in "R" form, non-ASCII as \uXXXX.
		// A string "$name" with a value in vars is replaced by it.
		static string Write(JsonNode n, Dictionary<string, string> vars)
		{
			var sb = new StringBuilder();
			Write(sb, n, vars);
			return sb.ToString();
		}

		static void Write(StringBuilder sb, JsonNode n, Dictionary<string, string> vars)
		{
			if (n == null) { sb.Append("null"); return; }
			var o = n as JsonObject;
			var a = n as JsonArray;
			if (o != null) {
				sb.Append('{');
				bool first = true;
				foreach (var kv in o) {
					if (!first) sb.Append(',');
					first = false;
					sb.Append(Quote(kv.Key)).Append(':');
					Write(sb, kv.Value, vars);
				}
				sb.Append('}');
			} else if (a != null) {
				sb.Append('[');
				for (int i = 0; i < a.Count; i++) {
					if (i > 0) sb.Append(',');
					Write(sb, a[i], vars);
				}
				sb.Append(']');
			} else {
				switch (n.GetValueKind()) {
				case System.Text.Json.JsonValueKind.String:
					string s = (string)n, v;
					sb.Append(vars != null && vars.TryGetValue(s, out v) ? v : Quote(s));
					break;
				case System.Text.Json.JsonValueKind.Number:
					string num = n.ToJsonString();
					sb.Append(num.IndexOfAny(new[] { '.', 'e', 'E' }) < 0
						? long.Parse(num, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)
						: double.Parse(num, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture));
					break;
				default:
					sb.Append(n.ToJsonString());
					break;
				}
			}
		}

		static string Quote(string s)
		{
			var sb = new StringBuilder("\"");
			foreach (char c in s) {
				switch (c) {
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c >= 32 && c <= 126) sb.Append(c);
					else sb.Append("\\u").Append(((int)c).ToString("x4"));
					break;
				}
			}
			return sb.Append('"').ToString();
		}
	}
}
