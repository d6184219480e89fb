/*
 * Reads and writes a simple binary key/value file, and moves an old save's settings into the
 * current options. The file holds a 4-byte big-endian entry count. Each entry follows as a key and
 * a value, each written as a 4-byte big-endian length and then one byte per character. The
 * constructor loads the file into the dictionary itself, and Save writes the current contents back
 * to the same path.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 旧アプリのセーブデータファイルを読み書きする
/// </summary>
public class OldDataFile : Dictionary<string, string>
{
    /// <summary>
    /// Bits per byte and bytes per int in the file format.
    /// </summary>
    const int IntShift = 8;
    const int IntLength = 4;
    private string filePath;
    private OldDataFile(){}
    
    public OldDataFile(string filePath) {
        this.filePath = filePath;
        if (!File.Exists(filePath)) {
            return;
        }

        try {
            // A queue lets each read consume bytes in order. Reading past the end, or adding a
            // repeated key, throws, and the catch then leaves the dictionary empty.
            var bytes = new Queue<byte>(File.ReadAllBytes(filePath));
            var count = getInt(bytes);
            for (var i = 0; i < count; i++) {
                Add(getString(bytes), getString(bytes));
            }
        } catch (Exception) {
            Clear();
        }
    }

    public void Save() {
        var bytes = new List<byte>();

        setInt(bytes, Count);
        foreach (var pair in this) {
            setString(bytes, pair.Key);
            setString(bytes, pair.Value);
        }
        File.WriteAllBytes(filePath, bytes.ToArray());
    }

    public void Delete() {
        File.Delete(filePath);
    }

    private int getInt(Queue<byte> bytes) {
        var n = 0;
        for (var i = 0; i < IntLength; i++) {
            // Big-endian: the bytes 00 00 01 02 give (1 << 8) | 2 = 258.
            n = n << IntShift | bytes.Dequeue();
        }
        return n;
    }

    private void setInt(List<byte> bytes, int n) {
        for (var i = IntLength - 1; i >= 0; i--) {
            // Writes the most significant byte first, and the cast keeps the low 8 bits of each
            // shift, so 258 becomes 00 00 01 02.
            bytes.Add((byte)(n >> i * IntShift));
        }
    }

    private string getString(Queue<byte> bytes) {
        var length = getInt(bytes);
        var builder = new StringBuilder();
        for (var i = 0; i < length; i++) {
            // Each byte becomes one char, and setString keeps only each char's low byte, so only
            // characters up to U+00FF round-trip.
            builder.Append((char)bytes.Dequeue());
        }
        return builder.ToString();
    }

    private void setString(List<byte> bytes, string value) {
        setInt(bytes, value.Length);
        foreach (var b in value) {
            bytes.Add((byte)b);
        }
    }

    /// <summary>
    /// 昔のアプリのデータを新しいアプリケーション上で受け継ぐ
    /// </summary>
    public static void TransferFromOldApp() {
        var filePath = Application.persistentDataPath + "/" + "savedata.dat";
        var downloadPath = Application.persistentDataPath + "/download/";
        var oggPattern = "*.ogg";

        if (!File.Exists(filePath)) {
            return;
        }
        var savedata = new OldDataFile(filePath);
        var option = Player.Instance.Option;

        foreach (var pair in savedata) {
            if(pair.Key == null) continue;
            switch (pair.Key) {
                case "TextSpeed":
                    // int.Parse and float.Parse throw on a malformed value, which stops the
                    // transfer before the options are saved or the old file is deleted.
                    option.Game.TextSpeed = int.Parse(pair.Value);
                    break;
                case "BgmVolume":
                    // The stored volume is divided by 100, so "80" becomes 0.8.
                    option.Sound.BgmVolume = float.Parse(pair.Value) / 100f;
                    break;
                case "SeVolume":
                    option.Sound.SEVolume = float.Parse(pair.Value) / 100f;
                    break;
                case "VoiceVolume":
                    option.Sound.VoiceVolume = float.Parse(pair.Value) / 100f;
                    break;
                case "StageBgmVolume":
                    option.LiveStage.Volume = float.Parse(pair.Value) / 100f;
                    break;
                case "LivePlayInGameTapSe":
                    option.LiveStage.SE = pair.Value == "true";
                    break;
                case "LiveCalibrateValue":
                    option.LiveStage.Calibration = int.Parse(pair.Value);
                    break;
                case "SPRecoveryNotification":
                    option.Notification.Stamina = pair.Value == "1";
                    break;
                case "CPRecoveryNotification":
                    option.Notification.Charisma = pair.Value == "1";
                    break;
                case "rev":
                    SaveManager.SetInt("rev", int.Parse(pair.Value));
                    break;
                case "tutorial_rev":
                    SaveManager.SetInt("tutorialrev", int.Parse(pair.Value));
                    break;
                case "LiveMyPageBackground":
                    SaveManager.SetInt("BackgroundID", int.Parse(pair.Value));
                    break;
                default:
                    break;
            }
            if (pair.Key.StartsWith("__FirstDisplay_")) {
                // Removes every underscore, then renames Display to ViewFlag, so
                // __FirstDisplay_Home becomes FirstViewFlagHome.
                var key = pair.Key.Replace("_", string.Empty).Replace("Display", "ViewFlag");
                SaveManager.SetInt(key, 1);
            }
        }
        // Turns the tap sound on after the loop, overriding any LivePlayInGameTapSe value read
        // above.
        option.LiveStage.SE = true;
        option.Save();
        // Once the old file is deleted, a later call returns early at the existence check.
        savedata.Delete();

        if (Directory.Exists(downloadPath)) {
            // Deletes only .ogg files directly in the download folder, and other files stay.
            var files = Directory.GetFiles(downloadPath, oggPattern);
            foreach (var file in files) {
                File.Delete(file);
            }
        }
    }
}
