// Stand-in for CRI ADX2's CriAtom: keeps the loaded cue sheets; no files are opened, cue lists and lengths come from CueSheetCues.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CriAtom : MonoBehaviour
{
	/// <summary>Cue sheet name → (cue name → length in ms; 0 or less plays endlessly). Filled by tests or the host.</summary>
	public static readonly Dictionary<string, Dictionary<string, long>> CueSheetCues = new Dictionary<string, Dictionary<string, long>>();

	/// <summary>Length in ms of a cue that no loaded cue sheet lists (0 or less: endless).</summary>
	public static long DefaultCueLength = 1000;

	static readonly List<CriAtomCueSheet> cueSheets = new List<CriAtomCueSheet>();

	/// <summary>A null name takes the ACB file's name without extension; a sheet of the same name is replaced.</summary>
	public static CriAtomCueSheet AddCueSheet(string name, string acbFile, string awbFile)
	{
		if (string.IsNullOrEmpty(name)) name = Path.GetFileNameWithoutExtension(acbFile);
		Dictionary<string, long> cues;
		CueSheetCues.TryGetValue(name, out cues);
		var sheet = new CriAtomCueSheet { name = name, acbFile = acbFile, awbFile = awbFile, acb = new CriAtomExAcb(cues) };
		RemoveCueSheet(name);
		cueSheets.Add(sheet);
		return sheet;
	}

	public static void RemoveCueSheet(string name)
	{
		cueSheets.RemoveAll(s => s.name == name);
	}

	internal static long CueLength(string cueName)
	{
		long length;
		foreach (var sheet in cueSheets)
			if (sheet.acb.TryGetLength(cueName, out length)) return length;
		return DefaultCueLength;
	}
}
