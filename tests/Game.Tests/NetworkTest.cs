// Jobs J2 (inspection check) and J3 (request building, signing, response handling), run through ApiClient and
// Request against the server stand-in; the signing and parsing rules checked on their own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Donuts.Network;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

static class CoreConf
{
	static readonly JsonNode conf = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "responses", "_server.json")));
	public static string Hash { get { return (string)conf["binaryHash"]; } }
	public static string Uuid { get { return (string)conf["uuid"]; } }
	public static string FullKey { get { return Hash + "&" + Uuid; } }

	public static string Hmac(string key, string text)
	{
		using (var h = new HMACSHA1(Encoding.UTF8.GetBytes(key)))
			return string.Concat(h.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
	}

	/// <summary>The logged request line for the API: its query's sig checked against the key over the raw values.</summary>
	public static bool SignedWith(string api, string key, out string query)
	{
		// Only the last matching log line counts, so callers clear the log before the request.
		var line = Host.Log().Split('\n').Last(l => l.Contains("/" + api + "?"));
		query = line.Substring(line.IndexOf('?') + 1).Trim();
		// A '+' is turned back into a space before unescaping, because the sig covers the raw
		// values and not their escaped form.
		var pairs = query.Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1].Replace("+", " ")));
		// Example: c="x y/z", a=[1,2] and b=5 give the signed text "a=[1,2]&b=5&c=x y/z". The sig
		// key is left out and keys are sorted ordinally.
		var text = string.Join("&", pairs.Where(p => p.Key != "sig").OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
		return pairs["sig"] == Hmac(key, text);
	}

	public static void Run<T>(Request<T> req, Func<bool> done) where T : BaseResponse
	{
		ResourceManager.Instance.StartCoroutine(req.Connect());
		Assert.True(Host.RunUntil(done), Host.Log());
	}
}

public class J02_InspectionTest
{
	[Fact]
	public void CheckRunsAnonymouslyAndTakesReviewFlagFromReply()
	{
		Host.Boot();
		var api = ApiClient.Instance;
		Assert.True(api.InspectionChecked);
		var pid = api.UserId;
		api.UserId = 1001;
		api.SetUUID(CoreConf.Uuid);
		EventTracker.InReview = true;
		Host.ClearLog();
		bool done = false;
		api.InspectionCheck(() => done = true);
		Assert.True(Host.RunUntil(() => done), Host.Log());

		string query;
		// The check is signed with the hash alone and sends no pid, even though a user id and uuid
		// are set.
		Assert.True(CoreConf.SignedWith("inspection", CoreConf.Hash, out query));
		Assert.DoesNotContain("pid=", query);
		Assert.False(EventTracker.InReview);
		Assert.Equal(1001, api.UserId);
		var url = api.MakeUrl("web/page");
		Assert.StartsWith("http://api.app.example/web/page?", url);
		Debug.Log(url);
		// Built URLs use the full key, hash&uuid, and carry the pid.
		Assert.True(CoreConf.SignedWith("web/page", CoreConf.FullKey, out query));
		Assert.Contains("pid=1001", query);
		api.UserId = pid;
		Assert.Empty(Host.Exceptions());
	}
}

public class J02_InspectionFailureTest
{
	[Fact]
	public void UnreachableServerShowsErrorPopupWhoseButtonRetries()
	{
		Host.StartServer();
		// The server is started and then stopped, so the boot check cannot connect.
		Host.StopServer();
		// This is reset so that booting runs the inspection check again.
		Host.Set(ApiClient.Instance, "InspectionChecked", false);
		EngineLoop.Reset();
		BootHost.Program.RegisterScenes();
		Host.ClearLog();
		BootHost.Program.BuildBoot();
		Func<GameObject> failed = () => EngineLoop.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.GetComponents<Text>().Any(t => t.text == "ConnectionFailed"));
		Assert.True(Host.RunUntil(() => failed() != null), Host.Log());
		Assert.False(ApiClient.Instance.InspectionChecked);
		Host.StartServer();
		Host.Wait(1f);
		BootHost.Program.Tap("button1");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<TitleManager>() != null), Host.Log());
		Assert.True(ApiClient.Instance.InspectionChecked);
		Assert.Empty(Host.Exceptions());
	}
}

public class J03_RequestTest
{
	[Fact]
	public void SignedRequestIsAnsweredAndUpdatesTutorialState()
	{
		Host.Login();
		Host.ClearLog();
		// a device older than the server's revision updates its resources after the success handlers
		ResourceManager.Instance.Revision = -1;
		TutorialManager.Instance.UpdateState(Donuts.Datas.Json.Parse<Tutorial>("{\"tutorialFlg\":true,\"tutorialId\":3}"));
		ResMenu menu = null;
		var loadingAtSuccess = SubScene.Download;
		var req = ApiClient.Instance.MakeRequest<ResMenu>(new StringParam<string>("note", "a b&c", true), new ListParam<long>("ids", 1, 2));
		// The indicator is a private field, read here to check it is hidden by the time OnSuccess
		// runs.
		var indicator = (GameObject)typeof(ConnectingManager).GetField("connectSsa", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ConnectingManager.Instance);
		var indicatorAtSuccess = true;
		req.OnSuccess += res => { menu = res; loadingAtSuccess = SceneManager.Instance.LoadingSubScene; indicatorAtSuccess = indicator.activeSelf; };
		CoreConf.Run(req, () => menu != null);
		// The success handlers ran before the download sub-scene was started.
		Assert.NotEqual(SubScene.Download, loadingAtSuccess);
		Assert.Equal(SubScene.Download, SceneManager.Instance.LoadingSubScene);
		ResourceManager.Instance.Revision = 0;

		string query;
		Assert.True(CoreConf.SignedWith("menu", CoreConf.FullKey, out query));
		var keys = query.Split('&').Select(p => p.Split('=')[0]).ToList();
		// The sent query lists its keys in sorted order.
		Assert.Equal(keys.OrderBy(k => k).ToList(), keys);
		Assert.Contains("ids=" + WWW.EscapeURL("[1,2]"), query);
		// A space is sent as '+' and '&' as %26.
		Assert.Contains("note=a+b%26c", query);
		Assert.Contains("os=android", query);
		Assert.Contains("pid=1001", query);
		Assert.False(menu.friendRequest);
		Assert.False(TutorialManager.Instance.InTutorial);
		Assert.True(TutorialManager.Instance.JustFinished);
		Assert.False(indicatorAtSuccess);
		Assert.Empty(Host.Exceptions());
	}

	[Fact]
	public void ApiErrorBadSignatureAndNoConnectionReachOnError()
	{
		Host.Boot();
		var errors = new List<Error>();
		bool succeeded = false;

		// an API the server does not know: its error object goes to OnError, and the default handler shows it
		var unknown = new Request<ResMenu>(ApiClient.BaseUrl + "no/such/api", new DefaultParam(), CoreConf.FullKey);
		unknown.OnError += errors.Add;
		unknown.OnSuccess += r => succeeded = true;
		CoreConf.Run(unknown, () => errors.Count == 1);
		Assert.Equal(9999, errors[0].errorCode);
		Assert.Contains("unknown API", errors[0].errorMessage);
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<SimplePopup>() != null), Host.Log());

		// a reply whose sig was made with another key is rejected
		var forged = new Request<ResMenu>(ApiClient.BaseUrl + "menu", new DefaultParam(), "another-key");
		// Without DefaultError, the failure is only collected and no popup is shown.
		forged.OnError -= forged.DefaultError;
		forged.OnError += errors.Add;
		forged.OnSuccess += r => succeeded = true;
		CoreConf.Run(forged, () => errors.Count == 2);
		// -2 marks a reply whose sig does not match the request's key.
		Assert.Equal(-2, errors[1].errorCode);
		Assert.Equal(MessageManager.GetMessage(MessageID.JsonSignatureError), errors[1].errorMessage);

		// nothing read: a connection error, unless DoRetry
		var lost = new Request<ResMenu>("file://" + Path.Combine(Path.GetTempPath(), "no-such-reply.json"), new DefaultParam(), CoreConf.FullKey);
		lost.OnError -= lost.DefaultError;
		lost.OnError += errors.Add;
		CoreConf.Run(lost, () => errors.Count == 3);
		Assert.Equal(-1, errors[2].errorCode);
		Assert.False(succeeded);
	}

	[Fact]
	public void ParamsSortAndEscapeAndResponsesParseAndVerify()
	{
		var param = new DefaultParam(new IParamElement[] { new StringParam<string>("c", "x y/z", true), new ListParam<int>("a", 1, 2), new StringParam<long>("b", 5) });
		// Param escapes the values and Signature keeps them raw. Both sort by key.
		Assert.Equal("a=" + WWW.EscapeURL("[1,2]") + "&b=5&c=x+y%2fz", param.Param());
		Assert.Equal("a=[1,2]&b=5&c=x y/z", param.Signature());

		long ts = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		string body = "\"flag\":true,\"inspection\":{\"review\":true,\"url\":\"http://x/\"},\"pid\":7,\"rev\":2,\"ts\":" + ts + ",\"tutorial\":{\"tutorialFlg\":true,\"tutorialId\":3}";
		// The signed form writes true as 1, nested objects as JSON with '/' escaped, and leaves
		// out sig.
		string signed = "flag=1&inspection={\"review\":true,\"url\":\"http:\\/\\/x\\/\"}&pid=7&rev=2&ts=" + ts + "&tutorial={\"tutorialFlg\":true,\"tutorialId\":3}";
		string text = "{" + body + ",\"sig\":\"" + CoreConf.Hmac("key", signed) + "\"}";

		var top = ResponseTop<ResInspection>.Parse(text);
		Assert.True(top.Model.review);
		Assert.Equal("http://x/", top.Model.url);
		Assert.Equal(7, top.pid);
		Assert.Equal(2, top.rev);
		Assert.Equal(3, top.tutorial.tutorialId);
		Assert.Null(top.error);
		Assert.True(top.IsValidResponse("key"));
		Assert.False(ResponseTop<ResInspection>.Parse(text).IsValidResponse("other"));
		// Changing any signed value invalidates the sig.
		Assert.False(ResponseTop<ResInspection>.Parse(text.Replace("\"review\":true", "\"review\":false")).IsValidResponse("key"));

		// An error reply has no sig and parses with a null Model.
		var failed = ResponseTop<ResLogin>.Parse("{\"error\":{\"errorCode\":1502,\"errorMessage\":\"no stamina\"},\"ts\":" + ts + "}");
		Assert.Equal(1502, failed.error.errorCode);
		Assert.Null(failed.Model);
	}
}
