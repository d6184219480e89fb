// Runs the game for a test the way the start (examples/Boot) does: the engine stand-in's frame loop
// stepped here, the server stand-in on a loopback port, the master database built from data/master.sql.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Host
{
	public static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(SourceFile()), "..", ".."));
	static readonly string device = Path.Combine(Path.GetTempPath(), "game-tests-" + Process.GetCurrentProcess().Id);
	static readonly StringWriter log = new StringWriter();
	static Process server, tutorialServer;
	static Uri serverUrl, tutorialUrl;
	static readonly WebProxy proxy = new WebProxy();

	static Host()
	{
		// a new device: a folder left by an earlier run under the same process id holds its master copy and settings
		if (Directory.Exists(device)) Directory.Delete(device, true);
		var assets = Path.Combine(device, "StreamingAssets");
		Directory.CreateDirectory(assets);
		foreach (var file in Directory.GetFiles(Path.Combine(Root, "data", "StreamingAssets")))
		{
			if (!file.EndsWith(".7th"))
			{
				File.Copy(file, Path.Combine(assets, Path.GetFileName(file)), true);
			}
		}
		BuildMaster(Path.Combine(assets, "mst.7th"), File.ReadAllText(Path.Combine(Root, "data", "master.sql")));
		Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", assets);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(device, "persistent"));
		Environment.SetEnvironmentVariable("UNITY_EXTERNAL_STORAGE_PATH", Path.Combine(device, "external"));
		Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", Path.Combine(Root, "data", "Resources"));
		Console.SetOut(TextWriter.Synchronized(log));
		BootHost.Program.RegisterScenes();
		AppDomain.CurrentDomain.ProcessExit += (s, e) =>
		{
			foreach (var p in new[] { server, tutorialServer }) if (p != null && !p.HasExited) p.Kill();
		};
	}

	static string SourceFile([CallerFilePath] string path = "")
	{
		return path;
	}

	public static void BuildMaster(string path, string sql)
	{
		SqliteConnection.ClearAllPools();
		File.Delete(path);
		using (var db = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
		{
			db.Open();
			var cmd = db.CreateCommand();
			cmd.CommandText = sql;
			cmd.ExecuteNonQuery();
		}
	}

	/// <summary>The server stand-in, started once for the run, whose new accounts start with the tutorial finished; or
	/// (tutorial) a second one whose new accounts start in it. The client reaches the one asked for as its proxy.</summary>
	public static void StartServer(bool tutorial = false)
	{
		if (tutorial ? tutorialServer == null : server == null)
		{
			var dll = Path.Combine(Path.GetDirectoryName(typeof(Host).Assembly.Location), "GameServer.dll");
			var start = new ProcessStartInfo("dotnet", "\"" + dll + "\" 0") { RedirectStandardOutput = true, UseShellExecute = false };
			start.Environment["GAME_SERVER_TUTORIAL_DONE"] = tutorial ? "" : "1";
			var process = Process.Start(start);
			string line;
			while ((line = process.StandardOutput.ReadLine()) != null && !line.Contains("listening"))
			{
			}
			var url = new Uri("http://127.0.0.1:" + line.Substring(line.LastIndexOf(':') + 1).Trim());
			new Thread(() => { while (process.StandardOutput.ReadLine() != null) { } }) { IsBackground = true }.Start();
			if (tutorial) { tutorialServer = process; tutorialUrl = url; } else { server = process; serverUrl = url; }
		}
		proxy.Address = tutorial ? tutorialUrl : serverUrl;
		HttpClient.DefaultProxy = proxy;
	}

	public static void StopServer()
	{
		server.Kill();
		server.WaitForExit();
		server = null;
	}

	/// <summary>The engine emptied, then the first scene built and run until the title shows (on the tutorial's server
	/// when asked).</summary>
	public static void Boot(bool tutorial = false)
	{
		StartServer(tutorial);
		EngineLoop.Reset();
		BootHost.Program.RegisterScenes();
		ClearLog();
		BootHost.Program.BuildBoot();
		Assert.True(RunUntil(() => Object.FindObjectOfType<TitleManager>() != null && GameObject.Find("startButton") != null), Log());
	}

	/// <summary>A new device on the tutorial's server, booted: its start button makes an account that starts in the tutorial.</summary>
	public static void BootNewAccount()
	{
		if (Directory.Exists(Path.Combine(device, "external")))
		{
			Directory.Delete(Path.Combine(device, "external"), true);
		}
		Boot(true);
	}

	/// <summary>Boot, then the title's start button: My Page once logged in.</summary>
	public static MyPageManager Login()
	{
		Boot();
		RunFrames(30);
		BootHost.Program.Tap("startButton");
		Assert.True(RunUntil(() => Object.FindObjectOfType<MyPageManager>() != null && Loaded()), Log());
		// the session's first My Page shows the news page, then the login bonus: each closed by its tap
		Func<bool> news = () => GameObject.Find("WebViewObject") != null && Object.FindObjectOfType<WebViewObject>().Visible;
		Assert.True(RunUntil(() => news() || Object.FindObjectOfType<PopupLoginBonus>() != null), Log());
		if (news())
		{
			BootHost.Program.Tap("WebViewObject");
		}
		Assert.True(RunUntil(() => Object.FindObjectOfType<PopupLoginBonus>() != null), Log());
		Wait(1f);
		BootHost.Program.Tap("CloseButton");
		Assert.True(RunUntil(() => Object.FindObjectOfType<PopupLoginBonus>() == null), Log());
		RunFrames(10);
		return Object.FindObjectOfType<MyPageManager>();
	}

	/// <summary>No scene load is pending (SceneManager has run its load-complete actions) and no request is awaited.</summary>
	public static bool Loaded()
	{
		return typeof(SceneManager).GetField("onLoadComplete", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(SceneManager.Instance) == null
			&& (int)Get(ConnectingManager.Instance, "activateCount") == 0;
	}

	/// <summary>Steps frames at 30 a second until the condition holds, giving requests time between frames.</summary>
	public static bool RunUntil(Func<bool> condition, float seconds = 20f)
	{
		var clock = Stopwatch.StartNew();
		while (!condition())
		{
			if (clock.Elapsed.TotalSeconds > seconds)
			{
				return false;
			}
			EngineLoop.Step(1f / 30f);
			Thread.Sleep(1);
		}
		return true;
	}

	/// <summary>Frames for that long in real time, as the start's wait: loads from disk and the network finish.</summary>
	public static void Wait(float seconds)
	{
		RunUntil(() => false, seconds);
	}

	public static void RunFrames(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			EngineLoop.Step(1f / 30f);
			Thread.Sleep(1);
		}
	}

	/// <summary>Opens a sub scene the way the game does and runs until it has finished loading.</summary>
	public static T Open<T>(SubScene scene, ISceneLoadParameter parameter = null) where T : Component
	{
		SceneManager.Instance.LoadSubScene(scene, parameter);
		Assert.True(RunUntil(() => Object.FindObjectOfType<T>() != null), Log());
		// A screen whose prefab parts are missing never finishes loading: it is left as far as it got.
		RunUntil(Loaded, 3f);
		RunFrames(10);
		return Object.FindObjectOfType<T>();
	}

	/// <summary>Runs until a screen of that manager has finished loading, then that many frames more.</summary>
	public static void Shown<T>(int frames) where T : Component
	{
		Assert.True(RunUntil(() => Object.FindObjectOfType<T>() != null && Loaded(), 30), Log());
		RunFrames(frames);
	}

	const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

	/// <summary>A field of the object or its base types: the inspector's and the code's private state.</summary>
	public static object Get(object target, string member)
	{
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(member, All | BindingFlags.DeclaredOnly);
			if (f != null) return f.GetValue(target);
		}
		throw new MissingMemberException(member);
	}

	public static void Set(object target, string member, object value)
	{
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(member, All | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, value); return; }
			var p = t.GetProperty(member, All | BindingFlags.DeclaredOnly);
			if (p != null) { p.SetValue(target, value); return; }
		}
		throw new MissingMemberException(member);
	}

	/// <summary>A method of the object by name and argument count, private ones included.</summary>
	public static object Call(object target, string method, params object[] args)
	{
		return target.GetType().GetMethods(All).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
	}

	public static string Log()
	{
		return log.ToString();
	}

	public static void ClearLog()
	{
		log.GetStringBuilder().Clear();
	}

	/// <summary>The exceptions the engine caught and logged since the log was cleared.</summary>
	public static IEnumerable<string> Exceptions()
	{
		return Log().Split('\n').Where(l => l.StartsWith("Exception: "));
	}
}
