// Jobs J5 (encrypted settings in PlayerPrefs), J6 (the account file) and J7 (the old app's data moved at boot).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Donuts.Common;
using UnityEngine;
using Xunit;

public class J05_SaveManagerTest
{
	// as after a restart: the decoded values are read again from PlayerPrefs
	static void forgetDecoded()
	{
		((System.Collections.IDictionary)typeof(SaveManager).GetField("cache", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
	}

	[Fact]
	public void ValuesRoundTripEncryptedBadDataReadsDefaultNewDataKeepsRevisions()
	{
		Host.Boot();
		SaveManager.SetInt("tcoreInt", 42);
		SaveManager.SetFloat("tcoreFloat", 0.25f);
		SaveManager.SetString("tcoreText", "名前 x");
		var stored = Convert.FromBase64String(PlayerPrefs.GetString("tcoreText"));
		// The text's 8 UTF-8 bytes are stored as 32 bytes.
		Assert.Equal(32, stored.Length);
		Assert.DoesNotContain("名前", Encoding.UTF8.GetString(stored));
		forgetDecoded();
		Assert.Equal(42, SaveManager.GetInt("tcoreInt"));
		Assert.Equal(0.25f, SaveManager.GetFloat("tcoreFloat"));
		Assert.Equal("名前 x", SaveManager.GetString("tcoreText"));

		// Text that is not base64 reads as the default.
		PlayerPrefs.SetString("tcoreBad", "not base64!");
		// Eight bytes are too few to decode, and they also read as the default.
		PlayerPrefs.SetString("tcoreShort", Convert.ToBase64String(new byte[8]));
		Assert.Equal(5, SaveManager.GetInt("tcoreBad", 5));
		Assert.Equal("d", SaveManager.GetString("tcoreShort", "d"));
		Assert.Equal(9, SaveManager.GetInt("tcoreMissing", 9));

		// Kept for restoring at the end, since PlayerPrefs outlive the test.
		var rev = SaveManager.GetInt("rev");
		var tutorialRev = SaveManager.GetInt("tutorialrev");
		SaveManager.SetInt("rev", 7);
		SaveManager.SetInt("tutorialrev", 6);
		// Drops every key except rev and tutorialrev.
		SaveManager.ClearForNewData();
		forgetDecoded();
		Assert.Equal(7, SaveManager.GetInt("rev"));
		Assert.Equal(6, SaveManager.GetInt("tutorialrev"));
		Assert.False(SaveManager.HasKey("tcoreInt"));
		Assert.Equal(0, SaveManager.GetInt("tcoreInt"));
		SaveManager.SetInt("rev", rev);
		SaveManager.SetInt("tutorialrev", tutorialRev);
		// Rewrites the player's options, which the clear removed.
		SingletonBase<Player>.Instance.Option.Save();
	}
}

public class J06_SaveDataTest
{
	/// <summary>
	/// Builds the account file format: a 4-byte big-endian count, then each key and each value as a
	/// 4-byte big-endian length followed by ASCII text. Lengths count characters, so they match
	/// byte counts only for ASCII.
	/// </summary>
	internal static byte[] OldFile(params (string key, string value)[] pairs)
	{
		var bytes = new List<byte>();
		void number(int n) { bytes.AddRange(new[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n }); }
		number(pairs.Length);
		foreach (var p in pairs)
		{
			number(p.key.Length);
			bytes.AddRange(Encoding.ASCII.GetBytes(p.key));
			number(p.value.Length);
			bytes.AddRange(Encoding.ASCII.GetBytes(p.value));
		}
		return bytes.ToArray();
	}

	/// <summary>
	/// Each character becomes two hex digits, so "1001" becomes "31303031".
	/// </summary>
	static string hex(string s) { return string.Concat(s.Select(c => ((int)c).ToString("x2"))); }

	static string accountFile(string service)
	{
		// The file name is the lowercase hex SHA-1 of the service string, 40 characters long.
		var name = string.Concat(SHA1.HashData(Encoding.ASCII.GetBytes(service)).Select(b => b.ToString("x2")));
		return Path.Combine(Environment.GetEnvironmentVariable("UNITY_EXTERNAL_STORAGE_PATH"), ".t7s", name + ".kc");
	}

	[Fact]
	public void TitleKeepsTheAccountInTheFileItReadsBack()
	{
		Host.Login();
		const string service = "game@http://api.service.example/";
		var file = new OldDataFile(accountFile(service));
		// The account file holds its values hex-encoded.
		Assert.Equal(hex("1001"), file["pid"]);
		Assert.Equal(hex(CoreConf.Uuid), file["id"]);
		var data = new SaveData(service);
		Assert.Equal(1001, data.UserID);
		Assert.Equal(CoreConf.Uuid, data.UUID);
		Assert.Equal(CoreConf.Uuid, SingletonBase<Player>.Instance.SaveData.UUID);
		Assert.Empty(Host.Exceptions());
	}

	[Fact]
	public void FileFormatSaveDecryptAndDelete()
	{
		Host.StartServer();
		var path = Path.Combine(Path.GetTempPath(), "tcore-" + Guid.NewGuid().ToString("N") + ".dat");
		var bytes = OldFile(("pid", "3331"), ("id", "6162"));
		File.WriteAllBytes(path, bytes);
		var old = new OldDataFile(path);
		// Values come back exactly as stored; the file does not hex-decode them.
		Assert.Equal("3331", old["pid"]);
		old["k"] = "v";
		old.Save();
		// Save keeps the existing pairs in order and adds the new key last.
		Assert.Equal(OldFile(("pid", "3331"), ("id", "6162"), ("k", "v")), File.ReadAllBytes(path));
		// Cutting one byte makes the file unreadable, and it then reads as empty rather than
		// throwing.
		File.WriteAllBytes(path, bytes.Take(bytes.Length - 1).ToArray());
		Assert.Empty(new OldDataFile(path));
		File.Delete(path);

		// the server's encrypted UUID (TripleDES) is decrypted, kept, read back and deleted
		var service = "tcore-" + Guid.NewGuid().ToString("N");
		var fresh = new SaveData(service);
		// A new service has no file, so the user id is 0 and there is no UUID.
		Assert.Equal(0, fresh.UserID);
		Assert.Null(fresh.UUID);
		var key = new byte[24];
		Encoding.UTF8.GetBytes("ENCRYPTION_KEY_PLACEHOLDER").Take(24).ToArray().CopyTo(key, 0);
		var des = TripleDES.Create();
		des.Key = key;
		des.GenerateIV();
		var enc = des.EncryptCbc(Encoding.UTF8.GetBytes(CoreConf.Uuid), des.IV, PaddingMode.PKCS7);
		// Save takes the user id, the base64 ciphertext and the base64 IV, and keeps the decrypted
		// UUID.
		fresh.Save(77, Convert.ToBase64String(enc), Convert.ToBase64String(des.IV));
		Assert.Equal(CoreConf.Uuid, fresh.UUID);
		var again = new SaveData(service);
		Assert.Equal(77, again.UserID);
		Assert.Equal(CoreConf.Uuid, again.UUID);
		again.Delete();
		Assert.False(File.Exists(accountFile(service)));
		Assert.Null(new SaveData(service).UUID);
	}
}

public class J07_OldDataTest
{
	[Fact]
	public void BootMovesOldAppSettingsAndDropsOldFiles()
	{
		Host.StartServer();
		var player = SingletonBase<Player>.Instance;
		// Options and keys are kept for restoring in finally, since the boot overwrites them.
		var before = player.Option.Clone();
		var keys = new[] { "rev", "tutorialrev", "BackgroundID", "FirstViewFlagHome" };
		var had = keys.Where(SaveManager.HasKey).ToDictionary(k => k, k => SaveManager.GetInt(k));
		var root = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
		var download = Path.Combine(root, "download");
		Directory.CreateDirectory(download);
		// Of the downloaded files, the boot deletes the .ogg and keeps the .acb.
		File.WriteAllText(Path.Combine(download, "tcore.ogg"), "");
		File.WriteAllText(Path.Combine(download, "tcore.acb"), "");
		var old = Path.Combine(root, "savedata.dat");
		// Old key names map to new ones: tutorial_rev to tutorialrev, LiveMyPageBackground to
		// BackgroundID, __FirstDisplay_Home to FirstViewFlagHome.
		File.WriteAllBytes(old, J06_SaveDataTest.OldFile(("BgmVolume", "80"), ("TextSpeed", "2"), ("LivePlayInGameTapSe", "false"),
			("LiveCalibrateValue", "-3"), ("SPRecoveryNotification", "1"), ("CPRecoveryNotification", "0"), ("rev", "12"),
			("tutorial_rev", "4"), ("LiveMyPageBackground", "5"), ("__FirstDisplay_Home", "1")));
		try
		{
			Host.Boot();
			var option = player.Option;
			// A volume of 80 becomes 0.8.
			Assert.Equal(0.8f, option.Sound.BgmVolume, 3);
			Assert.Equal(2, option.Game.TextSpeed);
			Assert.True(option.LiveStage.SE);
			Assert.Equal(-3, option.LiveStage.Calibration);
			// SPRecoveryNotification maps to stamina, and CPRecoveryNotification to charisma.
			Assert.True(option.Notification.Stamina);
			Assert.False(option.Notification.Charisma);
			// Reading back from storage shows the moved options were saved.
			Assert.Equal(0.8f, Option.Load().Sound.BgmVolume, 3);
			Assert.Equal(12, SaveManager.GetInt("rev"));
			Assert.Equal(4, SaveManager.GetInt("tutorialrev"));
			Assert.Equal(5, SaveManager.GetInt("BackgroundID"));
			Assert.Equal(1, SaveManager.GetInt("FirstViewFlagHome"));
			// The old file is deleted once its settings are moved.
			Assert.False(File.Exists(old));
			Assert.False(File.Exists(Path.Combine(download, "tcore.ogg")));
			Assert.True(File.Exists(Path.Combine(download, "tcore.acb")));
			Assert.Empty(Host.Exceptions());
		}
		finally
		{
			File.Delete(old);
			File.Delete(Path.Combine(download, "tcore.acb"));
			player.Option.Game = before.Game;
			player.Option.Sound = before.Sound;
			player.Option.LiveStage = before.LiveStage;
			player.Option.Notification = before.Notification;
			player.Option.Save();
			foreach (var k in keys)
			{
				if (had.ContainsKey(k)) SaveManager.SetInt(k, had[k]);
				else SaveManager.DeleteKey(k);
			}
		}
	}
}
