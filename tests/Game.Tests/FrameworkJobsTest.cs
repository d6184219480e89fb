// Tests for the framework jobs J9-J12 and J14-J20 (options, navigation, resources, downloads, sound, story player,
// web pages, notifications, tracking, debug panel, tutorial), run through the game's own code on the stand-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Donuts.Common;
using Donuts.Network;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// A scene the test loads in place of a scene file: it records what it was loaded with and reports itself loaded.
public class StackProbeScene : MonoBehaviour
{
	/// <summary>
	/// Static and shared by every test that probes scenes, so each such test clears it before it
	/// loads anything.
	/// </summary>
	public static readonly List<string> Loaded = new List<string>();

	void Start()
	{
		// A scene loaded without a NamedParam is recorded with "-".
		var p = SceneManager.Instance.LoadParameter as NamedParam;
		Loaded.Add(gameObject.name + ":" + (p == null ? "-" : p.Name));
		SceneManager.Instance.LoadComplete(gameObject);
	}
}

// A scene whose data request the server refuses (an API it does not know).
public class FailingProbeScene : SceneBase
{
	void Start()
	{
		var req = makeSceneRequest<ResTframeUnknown>();
		// The default error handler is taken off, so the refused request is left to the handlers
		// that remain.
		req.OnError -= req.DefaultError;
		StartCoroutine(req.Connect());
	}
}

public class ResTframeUnknown : BaseResponse
{
	/// <summary>
	/// The API the request is sent to; the test server does not know it, so the request fails.
	/// </summary>
	public static string ApiName = "tframe/unknown";
}

public class NamedParam : ISceneLoadParameter
{
	public string Name;
	public NamedParam(string name) { Name = name; }
}

static class Frame
{
	public static void Probe<T>(string scene) where T : Component
	{
		// The scene is a new object named after the scene, so StackProbeScene records the scene
		// name as the part before the colon.
		EngineLoop.RegisterScene(scene, () => new GameObject(scene).AddComponent<T>());
	}

	public static NetworkModel.Tutorial Tutorial(bool flg, long id)
	{
		// For example, Tutorial(true, 7) parses {"tutorialFlg":true,"tutorialId":7}.
		return Donuts.Datas.Json.Parse<NetworkModel.Tutorial>("{\"tutorialFlg\":" + (flg ? "true" : "false") + ",\"tutorialId\":" + id + "}");
	}

	public static void EndTutorialState()
	{
		TutorialManager.Instance.UpdateState(Tutorial(false, 0));
		// Reading JustFinished here uses up its single true, so the next test does not see a
		// finish it did not cause.
		var _ = TutorialManager.Instance.JustFinished;
	}

	// An uncompressed 24-bit BMP of w x h (the texture loader reads it like any image file).
	public static byte[] Bmp(int w, int h)
	{
		// Each row of 3-byte pixels is padded to a multiple of 4 bytes: w 8 gives 24, w 5 gives
		// 15, padded to 16. The 8 x 8 image is 54 + 24 * 8 = 246 bytes.
		int row = (w * 3 + 3) & ~3, size = 54 + row * h;
		var b = new byte[size];
		b[0] = (byte)'B'; b[1] = (byte)'M';
		// The header fields at their BMP offsets: file size at 2, pixel data offset at 10, info
		// header size at 14, width and height at 18 and 22, planes at 26, bits per pixel at 28 and
		// image size at 34. Compression at 30 stays 0 (none), and the pixels stay all zero.
		BitConverter.GetBytes(size).CopyTo(b, 2);
		BitConverter.GetBytes(54).CopyTo(b, 10);
		BitConverter.GetBytes(40).CopyTo(b, 14);
		BitConverter.GetBytes(w).CopyTo(b, 18);
		BitConverter.GetBytes(h).CopyTo(b, 22);
		BitConverter.GetBytes((short)1).CopyTo(b, 26);
		BitConverter.GetBytes((short)24).CopyTo(b, 28);
		BitConverter.GetBytes(row * h).CopyTo(b, 34);
		return b;
	}
}

/// <summary>
/// The Option screen and the Option data it saves.
/// </summary>
public class J09_OptionTest
{
	// A button of a screen, tapped (its Button calls UnitButton.OnClick, as the scene file binds it).
	public static void Click(string name)
	{
		// First() throws when the object has no UnitButton, so a renamed or unbound button fails
		// here rather than at a later assert.
		GameObject.Find(name).GetComponents<UnitButton>().First().OnClick();
	}

	// The Option screen through the start's table: the tabs open; a text speed chosen (and a volume dragged) and decided
	// sends option/result, is saved and goes back.
	[Fact]
	public void TabsOpenAndADecidedSettingIsSentAndSaved()
	{
		Host.Login();
		Host.Open<OptionManager>(SubScene.Option);
		BootHost.Program.Tap("tab1/button");
		Assert.NotNull(GameObject.Find("movie/buttons0"));
		BootHost.Program.DragTo("bgm/slider 543 300");
		BootHost.Program.Tap("tab2/button");
		Click("calibration/plus");
		BootHost.Program.Tap("tab3/button");
		Click("request/buttonOff");
		BootHost.Program.Tap("tab0/button");
		Click("textSpeed/buttons0");
		Click("CommandButton(Clone)");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<MyPageManager>() != null), Host.Log());
		// The request tab's off button goes out as 0 in the option/result query.
		Assert.Contains("raidRequest=0&", Host.Log());
		Assert.Equal(((int)Option.TextSpeed.Slow, 1), (Option.Load().Game.TextSpeed, Option.Load().LiveStage.Calibration));
		// Compared to 2 decimal places, since the volume comes from a drag position.
		Assert.Equal(0.25, Option.Load().Sound.BgmVolume, 2);
		Assert.Equal((int)Option.TextSpeed.Slow, SingletonBase<Player>.Instance.Option.Game.TextSpeed);
		Assert.Empty(Host.Exceptions());
		// The saved options are removed, so later tests start from the defaults.
		SaveManager.DeleteKey("option");
	}

	[Fact]
	public void OptionsLoadWithDefaultsCloneApartAndSaveTheirFields()
	{
		Host.Login();
		// Deleted first, so Load has to fall back to the defaults (a fast text speed) and store
		// them, as the next asserts check.
		SaveManager.DeleteKey("option");
		var loaded = Option.Load();
		Assert.Equal((int)Option.TextSpeed.Fast, loaded.Game.TextSpeed);
		Assert.True(SaveManager.HasKey("option"));

		var param = new OptionLoadParameter();
		Assert.Equal(SingletonBase<Player>.Instance.UserStatus.userName, param.Option.Game.UserName);
		// The parameter's Option is a copy: changing it leaves the player's own options untouched.
		param.Option.Sound.BgmVolume = 0.9f;
		param.Option.Notification.Stamina = false;
		Assert.NotEqual(0.9f, SingletonBase<Player>.Instance.Option.Sound.BgmVolume);
		Assert.True(SingletonBase<Player>.Instance.Option.Notification.Stamina);

		param.Option.Save();
		var again = Option.Load();
		Assert.Equal(0.9f, again.Sound.BgmVolume);
		Assert.False(again.Notification.Stamina);
		// Saving the player's own options writes back the values the copy changed, for the tests
		// that follow.
		SingletonBase<Player>.Instance.Option.Save();
		Assert.Empty(Host.Exceptions());
	}
}

/// <summary>
/// The scene back stack, walked with probe scenes that record each load.
/// </summary>
public class J10_SceneNavigationTest
{
	[Fact]
	public void BackStackReturnsWithStoredParametersSkipsUnbackableScenesAndEndsAtMyPage()
	{
		Host.Login();
		foreach (var s in new[] { "Friend", "Present", "ScoutCaravan", "Item" })
		{
			Frame.Probe<StackProbeScene>(s);
		}
		StackProbeScene.Loaded.Clear();
		var sm = SceneManager.Instance;
		// Three frames for each load, so that the probe's Start has run and reported the load
		// before the next step.
		Action<SubScene, string> load = (scene, name) => { sm.LoadSubScene(scene, new NamedParam(name)); Host.RunFrames(3); };
		load(SubScene.Friend, "f");
		var friend = GameObject.Find("Friend");
		load(SubScene.Present, "p");
		// The scene left behind is destroyed when the next one loads (a destroyed object compares
		// equal to null).
		Assert.True(friend == null);
		load(SubScene.ScoutCaravan, "c");
		load(SubScene.Item, "i");
		// From Item, Back skips ScoutCaravan (CanBack refuses it) and reloads Present with its
		// stored "p".
		sm.Back();
		Host.RunFrames(3);
		// A parameter given to Back replaces the one stored for that scene: Friend comes back with
		// "given".
		sm.Back(new NamedParam("given"));
		Host.RunFrames(3);
		Assert.Equal(new[] { "Friend:f", "Present:p", "ScoutCaravan:c", "Item:i", "Present:p", "Friend:given" }, StackProbeScene.Loaded);
		// With the stack empty, Back ends at My Page and the probed Friend is gone.
		sm.Back();
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<MyPageManager>() != null && GameObject.Find("Friend") == null));
		Assert.Empty(Host.Exceptions());
	}

	[Fact]
	public void CanBackRefusesTheScenesThatAreNeverPushed()
	{
		var refused = Enum.GetValues(typeof(SubScene)).Cast<SubScene>().Where(s => !s.CanBack());
		// Compared in the order of the enum's values.
		Assert.Equal(new[] { SubScene.MainScene, SubScene.BattleResult, SubScene.ScoutCaravan, SubScene.SeventhAudition }, refused.OrderBy(s => (int)s));
	}

	[Fact]
	public void AFailedLoadAbortsRestoresTheParameterAndDestroysTheHalfLoadedScene()
	{
		Host.Login();
		Frame.Probe<StackProbeScene>("Friend");
		Frame.Probe<StackProbeScene>("Item");
		Frame.Probe<FailingProbeScene>("Present");
		StackProbeScene.Loaded.Clear();
		var sm = SceneManager.Instance;
		sm.LoadSubScene(SubScene.Friend, new NamedParam("f"));
		Host.RunFrames(3);
		bool aborted = false;
		// Subscribed after Friend has loaded, so only the failing Present load can set the flag.
		sm.OnAbortLoad += () => aborted = true;
		sm.LoadSubScene(SubScene.Present, new NamedParam("p"));
		Assert.True(Host.RunUntil(() => aborted, 10), Host.Log());
		Host.RunFrames(2);
		// The parameter is back to Friend's, as if the failed load had never been asked for.
		Assert.Equal("f", ((NamedParam)sm.LoadParameter).Name);
		Assert.Null(Object.FindObjectOfType<FailingProbeScene>());
		Assert.NotNull(GameObject.Find("Friend"));

		// the aborted load left nothing behind: the next load pushes Friend, so Back returns there
		sm.LoadSubScene(SubScene.Item, new NamedParam("i"));
		Host.RunFrames(3);
		sm.Back();
		Host.RunFrames(3);
		Assert.Equal(new[] { "Friend:f", "Item:i", "Friend:f" }, StackProbeScene.Loaded);
		Assert.Empty(Host.Exceptions());
	}
}

public class J11_ResourceTest
{
	[Fact]
	public void FilesComeFromTheDownloadFolderBeforeStreamingAssetsThroughTheCache()
	{
		Host.Boot();
		var rm = ResourceManager.Instance;
		File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "tframe_res.txt"), "bundled");
		// Without a copy in the download folder, the file comes from streaming assets.
		File.Delete(rm.LocalFilePath + "tframe_res.txt");
		var got = new List<string>();
		rm.LoadText("tframe_res.txt", got.Add);
		rm.LoadText("tframe_res.txt", got.Add);
		Assert.True(Host.RunUntil(() => got.Count == 2, 5));
		Assert.Equal(new[] { "bundled", "bundled" }, got);

		File.WriteAllText(rm.LocalFilePath + "tframe_res.txt", "downloaded");
		rm.LoadText("tframe_res.txt", got.Add);
		// This third read still gives "bundled": the cache keeps the first read although a
		// downloaded copy now exists.
		Host.RunUntil(() => got.Count == 3, 5);
		rm.ClearCache();
		rm.LoadText("tframe_res.txt", got.Add);
		Assert.True(Host.RunUntil(() => got.Count == 4, 5));
		// Only after ClearCache does the fourth read reach the downloaded copy, hence "bundled",
		// "downloaded".
		Assert.Equal(new[] { "bundled", "downloaded" }, got.Skip(2));

		// a sprite part (x 0, y 0, 1 x 1 at half scale, top-left origin) cut from its 8 x 8 atlas
		File.WriteAllBytes(rm.LocalFilePath + "bar.png", Frame.Bmp(8, 8));
		Sprite sprite = null;
		rm.LoadSprite(SpriteID.TabActive, s => sprite = s);
		Assert.True(Host.RunUntil(() => sprite != null, 5));
		// The 1 x 1 part at half scale covers 2 x 2 pixels; y 0 from the top of an 8-high atlas,
		// in bottom-up rows, is 8 - 0 - 2 = 6.
		Assert.Equal(new Rect(0, 6, 2, 2), sprite.rect);
		File.Delete(rm.LocalFilePath + "bar.png");
		File.Delete(rm.LocalFilePath + "tframe_res.txt");
		Assert.Empty(Host.Exceptions());
	}

	[Fact]
	public void RevisionIsKeptUnderTheTutorialKeyWhileInTheTutorial()
	{
		Host.Boot();
		var rm = ResourceManager.Instance;
		SaveManager.SetInt("rev", 0);
		TutorialManager.Instance.UpdateState(Frame.Tutorial(true, 7));
		// During the tutorial the revision is kept apart: "rev" stays 0 while Revision reads 5.
		rm.Revision = 5;
		Assert.Equal(0, SaveManager.GetInt("rev", 0));
		Assert.Equal(5, rm.Revision);
		Frame.EndTutorialState();
		// Once the tutorial has ended, Revision reads "rev" again, which is still 0.
		Assert.Equal(0, rm.Revision);
		rm.Revision = 6;
		// Outside the tutorial a new revision is written under both keys.
		Assert.Equal(6, SaveManager.GetInt("rev", 0));
		Assert.Equal(6, SaveManager.GetInt("tutorialrev", 0));
		// Reset, so the next test does not start at revision 6.
		rm.Revision = 0;
	}
}

public class J12_DownloadTest
{
	[Fact]
	public void RevisionUpdateDeletesInsideTheFolderDownloadsFlatAndStoresTheRevision()
	{
		Host.Login();
		var rm = ResourceManager.Instance;
		var dl = rm.LocalFilePath;
		File.WriteAllText(dl + "tframe_old.txt", "old");
		// A file just outside the download folder, to check that the update deletes only inside
		// it.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "tframe_outside.txt"), "keep");
		File.Delete(dl + "tframe_new.txt");
		// A stored revision and progress, as left by an unfinished download; after the update both
		// read 0.
		SaveManager.SetInt("downloadrev", 2);
		SaveManager.SetInt("downloadprogress", 1);

		SceneManager.Instance.LoadSubScene(SubScene.Download);
		Assert.True(Host.RunUntil(() => rm.Revision == 3, 10), Host.Log());
		Assert.False(File.Exists(dl + "tframe_old.txt"));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "tframe_outside.txt")));
		Assert.True(File.Exists(dl + "tframe_new.txt"));
		Assert.False(File.Exists(dl + "tframe_skip.ogg"));
		Assert.Equal(0, SaveManager.GetInt("downloadprogress", -1));
		Assert.Equal(0, SaveManager.GetInt("downloadrev", -1));
		Assert.Empty(Host.Exceptions());
		rm.Revision = 0;
		File.Delete(dl + "tframe_new.txt");
	}

	[Fact]
	public void VoicePackIsFetchedFromTheServersPathUnderItsFileName()
	{
		Host.Login();
		var voice = VoiceDownloadMaster.GetByPK((int)VoiceDownloadMaster.VoiceType.Legend, 1);
		File.Delete(voice.GetLocalFileName());
		Assert.False(voice.IsDownloaded());
		SceneManager.Instance.LoadSubScene(SubScene.Download, new DownloadLoadParameter(voice));
		Assert.True(Host.RunUntil(voice.IsDownloaded, 10), Host.Log());
		// the file the server stand-in serves at that path
		Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "responses", "voice", "voice_legend_001.acb")), File.ReadAllText(voice.GetLocalFileName()));
		Assert.Empty(Host.Exceptions());
		File.Delete(voice.GetLocalFileName());
	}

	[Fact]
	public void VoicePackDownloadedThenDeletedFromTheStoryList()
	{
		Host.Login();
		var voice = VoiceDownloadMaster.GetByPK((int)VoiceDownloadMaster.VoiceType.Scout, 0);
		File.Delete(voice.GetLocalFileName());
		Taps.Tap("menu");
		Taps.Tap("buttons9", () => Taps.Shows("Episode 1"));
		Taps.Tap("0/voiceDownloadButton", () => Taps.Shows("SCOUT_SELECT_AREA_01 1024 1 1"));
		Taps.Tap("button1", () => Taps.Shows("DownloadComplete"));
		Assert.True(voice.IsDownloaded());
		Taps.Tap("button1", () => Taps.Shows("Episode 1"));
		Taps.Tap("0/voiceDownloadButton", () => Taps.Shows("SCOUT_SELECT_AREA_02"));
		Taps.Tap("button1", () => !voice.IsDownloaded());
	}

	[Fact]
	public void PathsOutsideTheDownloadFolderAreRejectedAndVoiceFilesAreNamedByLabel()
	{
		// Looked up by its private name: renaming the method breaks this test rather than the
		// game.
		var inside = typeof(DownloadManager).GetMethod("isInsideFolder", BindingFlags.Static | BindingFlags.NonPublic);
		Func<string, string, bool> check = (folder, path) => (bool)inside.Invoke(null, new object[] { folder, path });
		var root = Path.Combine(Path.GetTempPath(), "tframe", "data") + "/";
		Assert.True(check(root, root + "a/b.png"));
		// A ".." that climbs out of the folder is refused, even when it comes back in further on.
		Assert.False(check(root, root + "../b.png"));
		Assert.False(check(root, root + "a/../../data2/b.png"));
		// A sibling folder whose name starts with the folder's ("data2" beside "data") is refused,
		// so the check is not a bare prefix match.
		Assert.False(check(root.TrimEnd('/'), root.TrimEnd('/') + "2/b.png"));

		Host.Boot();
		// The file name's number is not the key's second part: Scout 0 and Legend 1 both name 001.
		Assert.Equal("voice_scout_001.acb", VoiceDownloadMaster.GetByPK((int)VoiceDownloadMaster.VoiceType.Scout, 0).GetFileName());
		Assert.Equal("voice_legend_001.acb", VoiceDownloadMaster.GetByPK((int)VoiceDownloadMaster.VoiceType.Legend, 1).GetFileName());
	}
}

public class J14_SoundTest
{
	[Fact]
	public void BgmSeAndClockPlayThroughTheCueSources()
	{
		Host.Login();
		var sound = SoundManager.Instance;
		var bgm = sound.transform.Find("bgm").GetComponent<CriAtomSource>();
		var se = sound.transform.Find("se").GetComponent<CriAtomSource>();
		var tap = sound.transform.Find("tapSe").GetComponent<CriAtomSource>();
		sound.PlayBGM(BgmID.Credit);
		Assert.Equal("bgm_002", bgm.PlayingCue);
		Assert.True(sound.IsPlaying);
		EngineLoop.RunSeconds(1f);
		sound.PlayBGM(BgmID.Credit);
		// time is in milliseconds: after one second a restarted track would be near 0.
		Assert.True(bgm.time > 500, "asking for the playing track again does not restart it");
		// Time is seconds after the latency: a track at 1000 ms with 40 ms latency reads 0.96.
		Assert.Equal((bgm.time - sound.Latency) / 1000f, sound.Time);

		sound.PlaySE(SE.ButtonCancel);
		Assert.Equal("se_002", se.PlayingCue);
		// With the SE option off a tap sound is not played; it is turned back on for the next
		// check and for later tests.
		SingletonBase<Player>.Instance.Option.LiveStage.SE = false;
		sound.PlayTapSE("tframe_tap");
		Assert.NotEqual("tframe_tap", tap.PlayingCue);
		SingletonBase<Player>.Instance.Option.LiveStage.SE = true;
		sound.PlayTapSE("tframe_tap");
		Assert.Equal("tframe_tap", tap.PlayingCue);
		Assert.Empty(Host.Exceptions());
	}
}

public class TouchEffectTest
{
	// Each press takes an effect from the pool; once all ten are out the pool hands back its inactive dummy.
	[Fact]
	public void PressesTakePooledEffectsUpToTheLimitThenTheDummy()
	{
		Host.Boot();
		TouchSwipeEffect.Instance.Show();
		var pool = TouchSwipeEffect.Instance.GetComponentInChildren<Pool>(true);
		// Eleven presses against a pool of ten: the last one gets the dummy, which stays inactive.
		for (int i = 0; i < 11; i++)
		{
			EngineLoop.MouseButtonDown(new Vector2(100, 100));
			Host.RunFrames(2);
			EngineLoop.MouseButtonUp(new Vector2(100, 100));
			Host.RunFrames(2);
		}
		Assert.Equal(10, pool.PooledObjectList.Count);
		Assert.All(pool.PooledObjectList, o => Assert.True(o.activeSelf));
		var dummy = pool.transform.Find("dummy");
		Assert.NotNull(dummy);
		Assert.False(dummy.gameObject.activeSelf);
		TouchSwipeEffect.Instance.Hide();
		Assert.Empty(Host.Exceptions());
	}
}

// A new account's tutorial, played through the start's table with taps as run.sh takes them.
static class Story
{
	// A new account on the tutorial's server, until the prologue's first page shows.
	public static void NewAccount()
	{
		Host.BootNewAccount();
		// Thirty frames for the title screen to be built before its start button is tapped.
		Host.RunFrames(30);
		BootHost.Program.Tap("startButton");
		Assert.True(Host.RunUntil(() => Text("text") != ""), Host.Log());
	}

	// The story on screen: the performer's text of that name.
	public static string Text(string name)
	{
		var performer = Object.FindObjectOfType<AdvPerformer>();
		// Gives "" rather than null when no story is up or it has no text of that name, so callers
		// can compare it directly.
		return performer == null ? "" : performer.GetComponentsInChildren<Text>().Where(t => t.name == name).Select(t => t.text.Trim()).FirstOrDefault() ?? "";
	}

	// One tap, then frames until the screen has changed.
	public static void Tap(string name, Func<bool> until)
	{
		BootHost.Program.Tap(name);
		Assert.True(Host.RunUntil(until), Host.Log());
	}

	// Taps on the story, a page at a time (once it plays: its log is made), until it has led on.
	public static void Play(Func<bool> until)
	{
		Assert.True(Host.RunUntil(() =>
		{
			var button = GameObject.Find("screenButton");
			// logListPopup is private and looked up by name; it is set once the story plays, and
			// taps before that are not made.
			if (!until() && button != null && typeof(AdvPlayer).GetField("logListPopup", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(button.GetComponentInParent<AdvPlayer>()) != null)
			{
				EngineLoop.Tap(button);
			}
			// Ten frames after each tap, so a page can show before until() is asked again.
			Host.RunFrames(10);
			return until();
		}), Host.Log());
	}
}

public class J15_ScenarioTest : IDisposable
{
	/// <summary>
	/// Ends the tutorial state a test left, so later tests do not start inside the tutorial.
	/// </summary>
	public void Dispose()
	{
		Frame.EndTutorialState();
	}

	[Fact]
	public void ProloguePlaysPageByPageItsLogOpensAndSkipEndsIt()
	{
		Story.NewAccount();
		Assert.Equal("Producer", Story.Text("speakerName"));
		Assert.True(Host.RunUntil(() => Story.Text("text") == "Welcome, Player."), Host.Log());
		Story.Play(() => Story.Text("text") == "Line 2");

		// the menu button shows the controls; the fourth opens the log popup, where both pages are
		BootHost.Program.Tap("menuButton");
		Story.Tap("buttons3", () => GameObject.Find("PopupCanvas/Background") != null);
		Assert.Equal(2, EngineLoop.LiveObjects().Count(g => g.GetComponents<AdvLogNode>().Any()));
		Story.Tap("CloseButton", () => GameObject.Find("PopupCanvas/Background") == null);

		// skip asks first; its Yes ends the story, and the tutorial goes on to the name entry
		Story.Tap("buttons0", () => GameObject.Find("button1") != null);
		Story.Tap("button1", () => GameObject.Find("inputField") != null && Object.FindObjectOfType<AdvPlayer>() == null);
		Assert.Empty(Host.Exceptions());
	}

	[Fact]
	public void MissingScriptCreatesNoPlayerAndFirstViewIsFlaggedOnce()
	{
		Host.Login();
		bool noText = false;
		// Only the missing-script callback may run; a player created here fails the test.
		AdvPlayer.CreateInstance("tframe_none_01.txt", p => Assert.Fail("no player for a missing script"), () => noText = true);
		Assert.True(Host.RunUntil(() => noText, 5));

		SaveManager.DeleteKey("FirstViewFlag1013");
		AdvPlayer.CheckFirstView(1013);
		// The flag is set at once, before the first-view script has been looked for.
		Assert.Equal(1, SaveManager.GetInt("FirstViewFlag1013"));
		Host.RunFrames(5);
		Assert.Contains("NotFound ServerData: first_1013.txt", Host.Log());
		Host.ClearLog();
		AdvPlayer.CheckFirstView(1013);
		Host.RunFrames(5);
		// With the flag set, a second call asks for no script.
		Assert.DoesNotContain("first_1013.txt", Host.Log());
		Assert.Empty(Host.Exceptions());
	}

	[Fact]
	public void AnalyzerSplitsPagesWithSpeakerTagsAndText()
	{
		Host.Login();
		var name = SingletonBase<Player>.Instance.UserStatus.userName;
		var script = "BG bg_01\nAC 2\nMika\n「Hello PLAYER,\nwelcome」\n\nBC 255,xx0,xx255,xx51\nA0 chara_01,i20,n30\n「Next」\nMU bgm_005\n「Last」";
		var pages = new AdvScriptAnalyzer(script, null).Pages().ToList();
		Assert.Equal(3, pages.Count);
		Assert.Equal("bg_01", pages[0].Background);
		Assert.Equal(new[] { 2 }, pages[0].Active);
		Assert.Equal("Mika", pages[0].SpeakerName);
		// PLAYER becomes the user's name, the corner brackets are dropped and each text line keeps
		// its line break.
		Assert.Equal("Hello " + name + ",\nwelcome\n", pages[0].Text);
		Assert.Equal(new Color(0f, 1f, 0.2f, 1f), pages[1].BackColor);
		Assert.Equal("chara_01", pages[1].Position[0]["fileName"]);
		Assert.Equal("20", pages[1].Position[0]["fadeIn"]);
		Assert.Equal("0", pages[1].Position[0]["position"]);
		Assert.Equal("Next\n", pages[1].Text);
		Assert.Equal("bgm_005", pages[2].Music);

		// a shipped story script comes through the resource loader as the player reads it
		string shipped = null;
		ResourceManager.Instance.LoadText("tutorial_002_01.txt", text => shipped = text);
		Assert.True(Host.RunUntil(() => shipped != null, 5));
		Assert.Equal(new[] { "Nice to meet you, " + name + ".\n", "Line 2\n" }, new AdvScriptAnalyzer(shipped, null).Pages().Select(p => p.Text));
	}
}

public class J16_WebViewTest
{
	[Fact]
	public void PageOpensAtItsUrlAndASceneLinkNavigatesWithItsArguments()
	{
		Host.Login();
		Taps.Tap("menu");
		Taps.Tap("buttons11");
		Assert.StartsWith("http://api.app.example/webview/inheriting/main?", Object.FindObjectOfType<WebViewObject>().Url);
		Taps.Tap("WebViewObject");
		// The game runs on while the first page is there; the next page's view stops it (time
		// scale 0) while it is visible.
		Assert.Equal(1f, Time.timeScale);
		Taps.Tap("buttons7");
		var view = Object.FindObjectOfType<WebViewObject>();
		Assert.StartsWith("http://api.app.example/webview/ranking?", view.Url);
		Assert.True(view.Visible);
		Assert.Equal(0f, Time.timeScale);

		// "sceneto:1013,42" loads OtherPlayersInfo for user 42, closes the view and sets the time
		// scale back to 1.
		view.CallFromJS("sceneto:1013,42");
		Assert.Equal(SubScene.OtherPlayersInfo, SceneManager.Instance.LoadingSubScene);
		Assert.Equal(42, ((OtherPlayersInfoLoadParameter)SceneManager.Instance.LoadParameter).UserId);
		Assert.False(view.Visible);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Exceptions());
	}

	[Fact]
	public void AnalyzerMatchesIdsAndNamesToScenesAndReadsArguments()
	{
		Host.Login();
		var analyzer = new GameObject("tframe").AddComponent<WebViewAnalyzer>();
		var sm = SceneManager.Instance;
		analyzer.Analyze("sceneto", "Present");
		Assert.Equal(SubScene.Present, sm.LoadingSubScene);
		analyzer.Analyze("sceneto", "1060");
		Assert.Equal(SubScene.SongSelect, sm.LoadingSubScene);
		Assert.Equal(1, SaveManager.GetInt("SongSelectCategory"));
		analyzer.Analyze("sceneto", "1060,0");
		Assert.Equal(3, SaveManager.GetInt("SongSelectCategory"));
		analyzer.Analyze("sceneto", "1055,0");
		Assert.Equal(1, ((GachaLoadParameter)sm.LoadParameter).BannerIndex);
		analyzer.Analyze("sceneto", "1007,1");
		Assert.Equal(FriendListType.RequestSituation, ((FriendLoadParameter)sm.LoadParameter).ListType);
		analyzer.Analyze("sceneto", "1007,2");
		Assert.Equal(FriendListType.Notice, ((FriendLoadParameter)sm.LoadParameter).ListType);
		analyzer.Analyze("sceneto", "1031");
		Assert.Equal(SubScene.Map, sm.LoadingSubScene);
		analyzer.Analyze("sceneto", "1021");
		Assert.Equal(SubScene.GroupLesson, sm.LoadingSubScene);
		analyzer.Analyze("sceneto", "9999");
		// An unknown id loads nothing new: the scene asked for before stays.
		Assert.Equal(SubScene.GroupLesson, sm.LoadingSubScene);
		analyzer.Analyze("webto", "//example.com/page");
		// A link starting with "//" is opened over http.
		Assert.Contains("OpenURL http://example.com/page", EngineLoop.Records);
		// Aborted, so the last load asked for does not carry over into another test.
		sm.AbortLoadScene();
	}
}

public class J17_NotificationTest
{
	[Fact]
	public void PauseSchedulesAnAlertPerGaugeNotFullAndResumeCancels()
	{
		Host.Login();
		var player = SingletonBase<Player>.Instance;
		// Stamina 5 with recovery running from now is not full; charisma has no recovery time
		// left.
		player.UserStatus.UpdateFromUseStaminaItem(Donuts.Datas.Json.Parse<NetworkModel.UserStatusForUseItem>(
			"{\"stamina\":5,\"charisma\":0,\"staminaRecoveryTime\":" + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ",\"charismaRecoveryTime\":0}"));
		Assert.True(player.GetRestRecoveryTime(GaugeManager.Type.Stamina) > 0);
		Assert.Equal(0, player.GetRestRecoveryTime(GaugeManager.Type.Charisma));
		// the boot scene's setter hands the alerts to the device's plugin, which logs each call
		Host.ClearLog();
		Func<string, int> count = what => Host.Log().Split('\n').Count(l => l.Contains("LocalNotification." + what + "("));
		EngineLoop.ApplicationPause(true);
		// One alert only: the full charisma gauge gets none.
		Assert.Equal(1, count("setNotification"));
		player.Option.Notification.Stamina = false;
		EngineLoop.ApplicationPause(true);
		// With stamina alerts switched off, a second pause schedules nothing, so the count stays
		// at 1.
		Assert.Equal(1, count("setNotification"));
		EngineLoop.ApplicationPause(false);
		Assert.Equal(1, count("cancelAllNotification"));
		// Switched back on for the tests that follow.
		player.Option.Notification.Stamina = true;
		Assert.Empty(Host.Exceptions());
	}
}

public class J18_TrackingTest
{
	[Fact]
	public void EventsAreSentOnceAndNotWhileInReview()
	{
		Host.Login();
		Partytrack.Calls.Clear();
		MATSDK.MATBinding.Calls.Clear();
		EventTracker.InReview = true;
		// In review, neither the launch nor an event reaches either tracker.
		EventTracker.Launch();
		PartyTrackEventSender.SendEvent(PartyTrackEventSender.TrackingEvent.TutorialClear);
		Assert.Empty(Partytrack.Calls);
		Assert.Empty(MATSDK.MATBinding.Calls);

		EventTracker.InReview = false;
		EventTracker.Launch();
		EventTracker.Purchase("coin_100", 1, "JPY", 120);
		PartyTrackEventSender.SendEvent("TutorialClear");
		PartyTrackEventSender.SendEvent("NoSuchEvent");
		SaveManager.DeleteKey("TrackedFirstDownload");
		SaveManager.SetInt("rev", 1);
		ResourceManager.Instance.TrackFirstDownload();
		ResourceManager.Instance.TrackFirstDownload();
		// Reset, so later tests do not start at revision 1.
		SaveManager.SetInt("rev", 0);
		// One event each for "TutorialClear" and the first TrackFirstDownload: the unknown name
		// and the second call send nothing. The start's other arguments are left out of the
		// comparison.
		Assert.Equal(new[] { "start", "sendPayment coin_100 1 JPY 120", "sendEvent 44913", "sendEvent 44914" },
			Partytrack.Calls.Select(c => c[0] == "start" ? "start" : string.Join(" ", c)));
		Assert.Contains(MATSDK.MATBinding.Calls, c => c[0] == "MeasureSession");
		Assert.Empty(Host.Exceptions());
	}
}

public class J18_ShareTest
{
	[Fact]
	public void AnEventScoutBossWonOffersTheClearedEpisodesShareOnTheNormalMapsNewCity()
	{
		Host.Login();
		// Deleted, so city 3 counts as unseen when the normal map opens.
		SaveManager.DeleteKey("city3");
		UniTwitter.Calls.Clear();
		void tap(string name)
		{
			Assert.True(Host.RunUntil(() => BootHost.Program.Named(name) != null && Host.Loaded()), name + Host.Log());
			// Thirty frames between finding a control and tapping it, so the screen has finished
			// opening.
			Host.RunFrames(30);
			BootHost.Program.Tap(name);
		}
		// My Page's raid icon, the event scout's map (no normal map yet), its spot, the boss and its battle
		foreach (var name in new[] { "bossIcon/button", "tab0/button", "CommandButton(Clone) 1", "cityBase(Clone)/button", "Content/0", "Content/0 2", "nextButton", "CommandButton(Clone) 2" })
		{
			tap(name);
		}
		Assert.True(Host.RunUntil(() => { J27_BattleTest.Touch(); return Object.FindObjectOfType<BattleResultManager>() != null; }, 60), Host.Log());
		// the won boss's story leads to the normal map, whose unseen city 3 (episode 2) offers episode 1's share
		tap("CommandButton(Clone)");
		Story.Play(() => Object.FindObjectOfType<MapManager>() != null || !Host.Loaded());
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<MapManager>() != null && Object.FindObjectOfType<SimplePopup>() != null && GameObject.Find("button1") != null), Host.Log());
		Assert.Contains("ScenarioClearTwitterConfirm 1", Object.FindObjectOfType<SimplePopup>().GetComponentsInChildren<Text>().Select(t => t.text));
		tap("button1");
		Assert.StartsWith("ScenarioClearTwitterMessage 1 Episode 1 PlayerId ", UniTwitter.Calls.Single()[1]);
		// Reset, so later map visits do not offer the share again.
		MapManager.CheckTwitterShare = false;
		Assert.Empty(Host.Exceptions());
	}
}

public class J19_DebugPanelTest
{
	[Fact]
	public void PanelTogglesAutoPlaySetsLatencyAndRevisionAndClearsFirstViewFlags()
	{
		Host.Login();
		var debug = new GameObject("tframeDebugger").AddComponent<DebuggerObject>();
		Host.RunFrames(2);
		Assert.True(EngineLoop.Tap(debug.transform.Find("autoPlayToggle").gameObject));
		Assert.True(Debugger.AutoPlay);
		EngineLoop.EnterText(debug.transform.Find("latency").gameObject, "40");
		// The latency entered as text reaches the sound manager as a whole number.
		Assert.Equal(40u, SoundManager.Instance.Latency);
		debug.transform.Find("inputRevText").GetComponent<Text>().text = "7";
		debug.ChangeRevision();
		Assert.Equal(7, ResourceManager.Instance.Revision);
		SaveManager.SetInt("FirstViewFlag1007", 1);
		SaveManager.SetInt("FirstViewFlag2022", 1);
		debug.ResetFirstView();
		// Only some first-view flags are cleared: the one for 1007 goes, the one for 2022 stays.
		Assert.False(SaveManager.HasKey("FirstViewFlag1007"));
		Assert.True(SaveManager.HasKey("FirstViewFlag2022"));
		EngineLoop.RunSeconds(1.1f);
		Assert.Contains("Revision: 7", debug.transform.Find("debugPanel").GetComponent<Text>().text);

		EngineLoop.Tap(debug.transform.Find("autoPlayToggle").gameObject);
		Assert.False(Debugger.AutoPlay);
		// Revision and the flag kept are cleared for the tests that follow.
		ResourceManager.Instance.Revision = 0;
		SaveManager.DeleteKey("FirstViewFlag2022");
		Assert.Empty(Host.Exceptions());
	}
}

public class J20_TutorialTest : IDisposable
{
	public void Dispose()
	{
		Frame.EndTutorialState();
	}

	// The step's story played to its end, then a tap on NAME (the control the tutorial leads to). A story may begin a
	// moment after the control shows: it is looked for again half a second later.
	static void Next(string name, Func<bool> then)
	{
		Func<bool> ready = () => GameObject.Find("screenButton") == null && BootHost.Program.Named(name) != null;
		Story.Play(ready);
		Host.RunFrames(15);
		Story.Play(ready);
		Story.Tap(name, then);
	}

	// A scout check answered from check.json in STEP: its other user's panel, tapped away.
	static void Check(long step)
	{
		Next("scoutButton", () => GameObject.Find("otherUserManager") != null);
		Assert.Equal(step, TutorialManager.Instance.TutorialId);
		Story.Tap("otherUserManager", () => GameObject.Find("otherUserManager") == null);
	}

	/// <summary>
	/// tween is private and looked up by name; an active one means the tutorial's pointer is
	/// showing.
	/// </summary>
	static bool Pointer()
	{
		return EngineLoop.LiveObjects().SelectMany(g => g.GetComponents<TutorialPointerManager>()).Any(p => ((Component)typeof(TutorialPointerManager).GetField("tween", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(p)).gameObject.activeInHierarchy);
	}

	static bool On<T>() where T : Object
	{
		return Object.FindObjectOfType<T>() != null;
	}

	[Fact]
	public void EachStepOpensItsSceneTheServerMovesOnAndTheEndLeadsToMyPage()
	{
		Story.NewAccount();
		Story.Play(() => GameObject.Find("inputField") != null);
		EngineLoop.EnterText(GameObject.Find("inputField"), "Tester");
		Story.Tap("decisionButton", () => GameObject.Find("button1") != null);
		Story.Tap("button1", () => TutorialManager.Instance.kind == TutorialKind.SelectTypeADV);
		Next("decideButton", () => GameObject.Find("button1") != null);
		Story.Tap("button1", () => TutorialManager.Instance.kind == TutorialKind.SelectType);
		Next("cityBase(Clone)/button", () => BootHost.Program.Named("Content/0") != null);
		Assert.True(Host.RunUntil(Pointer), Host.Log());
		Next("Content/0", () => BootHost.Program.Named("Content/0 2") != null);
		Next("Content/0 2", () => On<ScoutManager>() && TutorialManager.Instance.kind == TutorialKind.ScoutStart);
		// each scout/check answers in its step and moves the step on; some steps have their own answers: an item (9),
		// the spot cleared (10, 18: the next button leads on), an action icon (12), a level up (13) that leads to the
		// status allocation (14, 15) and back to the second spot
		var tm = TutorialManager.Instance;
		Check(7);
		Check(8);
		Next("scoutButton", () => tm.TutorialId == 9);
		Next("scoutButton", () => tm.TutorialId == 10);
		Next("nextButton", () => tm.kind == TutorialKind.ScoutCheckFirst);
		Check(11);
		Next("scoutButton", () => tm.kind == TutorialKind.ScoutActionIcon);
		Next("ActionIcon(Clone)", () => Play.Sent("scout/icon") && !InputBlocker.Instance.IsBlocking);
		Next("scoutButton", () => On<StatusAllocationManager>());
		Next("allocateAllButton", () => BootHost.Program.Named("CommandButton(Clone)") != null);
		Assert.True(Host.RunUntil(Pointer), Host.Log());
		Next("CommandButton(Clone)", () => GameObject.Find("button1") != null);
		Story.Tap("button1", () => On<ScoutManager>() && tm.kind == TutorialKind.ScoutFinishStatusAllocation);
		Check(16);
		Check(17);
		Next("scoutButton", () => tm.TutorialId == 18);
		Next("nextButton", () => On<PreBossManager>() && tm.kind == TutorialKind.BattlePre);
		// the unit frame stays locked: its tap does nothing
		Next("unitChangeFrame/button", () => true);
		Host.RunFrames(60);
		Assert.Empty(Host.Exceptions());
		Next("CommandButton(Clone)", () => BootHost.Program.Named("0/button") != null);
		Next("0/button", () => On<UnitEditManager>());
		Assert.True(Host.RunUntil(Pointer), Host.Log());
		Next("CommandButton(Clone)", () => GameObject.Find("screenButton") == null);
		Next("CommandButton(Clone)", () => On<PreBossManager>() && TutorialManager.Instance.kind == TutorialKind.BattlePre2);
		Next("CommandButton(Clone)", () => On<BattleManager>());
		Assert.True(Host.RunUntil(() => { BootHost.Program.Touch("10 10"); Host.RunFrames(10); return On<BattleResultManager>(); }, 60), Host.Log());
		Next("CommandButton(Clone)", () => On<SongSelectManager>() && TutorialManager.Instance.kind == TutorialKind.LiveSongSelect);
		Next("nodeBase(Clone)/Button", () => On<GuestSelectManager>());
		Next("0/button", () => On<LiveStageUnitSelectManager>());
		Next("LiveStageUnitSelect/start", () => TutorialManager.Instance.kind == TutorialKind.LivePlay);
		Next("button1", () => On<LiveStageResultManager>());
		Assert.True(Host.RunUntil(() => TutorialManager.Instance.kind == TutorialKind.LiveResult, 60), Host.Log());

		// the next start resumes at the gacha; its result's story ends the tutorial: tutorial/end, login, My Page
		Host.Boot(true);
		Host.RunFrames(30);
		Story.Tap("startButton", () => On<GachaManager>() && GameObject.Find("screenButton") != null);
		Next("buttonGroupBase(Clone)/buttonBase(Clone)", () => GameObject.Find("button1") != null);
		Assert.True(Host.RunUntil(Pointer), Host.Log());
		Story.Tap("button1", () => On<EventResultManager>());
		Assert.Contains("gachaId=4", Play.Query("gacha/result"));
		Story.Play(() => On<MyPageManager>());
		Assert.True(Play.Sent("tutorial/end") && Play.Sent("login"));
		Assert.False(TutorialManager.Instance.InTutorial);
		Assert.Empty(Host.Exceptions());

		Host.Boot(true);
		Host.RunFrames(30);
		Story.Tap("startButton", () => On<MyPageManager>());
		// Once the tutorial has ended, a later start sends no setup/first.
		Assert.False(Play.Sent("setup/first"));
	}

	[Fact]
	public void EachStepResumesInItsSceneAndJustFinishedReadsTrueOnce()
	{
		Host.Login();
		var tm = TutorialManager.Instance;
		var sm = SceneManager.Instance;
		try
		{
			// a step without a script of its own plays tutorial_<step>_<scenario>.txt
			Host.ClearLog();
			tm.PlayADV(TutorialKind.ScoutActionIcon, 9);
			Host.RunFrames(5);
			// Step 12 padded to three digits and scenario 9 to two: tutorial_012_09.txt.
			Assert.Contains("NotFound ServerData: tutorial_012_09.txt", Host.Log());

			// no frames run from here: the scenes asked for are only checked, not built
			tm.UpdateState(Frame.Tutorial(true, 7));
			Assert.True(tm.InTutorial);
			Assert.Equal(TutorialKind.ScoutStart, tm.kind);
			tm.StartTutorial();
			var spot = (ScoutLoadParameter)sm.LoadParameter;
			Assert.Equal(SubScene.MainScene, sm.LoadingSubScene);
			// Step 7 resumes in the main scene at scout 1000.
			Assert.Equal(1000, spot.ScoutId);

			tm.UpdateState(Frame.Tutorial(true, (long)TutorialKind.StatusAllocation));
			tm.StartTutorial();
			Assert.Equal(10001, ((ScoutLoadParameter)sm.LoadParameter).ScoutId);
			tm.UpdateState(Frame.Tutorial(true, (long)TutorialKind.LiveGuestSelect));
			tm.StartTutorial();
			Assert.Equal(SubScene.SongSelect, sm.LoadingSubScene);
			tm.UpdateState(Frame.Tutorial(true, (long)TutorialKind.LiveResult));
			tm.StartTutorial();
			Assert.Equal(SubScene.Gacha, sm.LoadingSubScene);
			// Aborted, so the last load asked for is never built.
			sm.AbortLoadScene();

			Assert.False(tm.JustFinished);
			tm.UpdateState(Frame.Tutorial(false, 0));
			Assert.False(tm.InTutorial);
			// True only on the first read after the tutorial has ended.
			Assert.True(tm.JustFinished);
			Assert.False(tm.JustFinished);
			tm.UpdateState(Frame.Tutorial(false, 0));
			// Ending it again without having been in the tutorial does not make it true.
			Assert.False(tm.JustFinished);
			Assert.Empty(Host.Exceptions());
		}
		finally
		{
			Frame.EndTutorialState();
		}
	}
}
