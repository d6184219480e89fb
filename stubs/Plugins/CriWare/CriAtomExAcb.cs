// Stand-in for CRI ADX2's CriAtomExAcb: the cues of one cue sheet, as listed in CriAtom.CueSheetCues.
using System.Collections.Generic;

public class CriAtomExAcb
{
	readonly Dictionary<string, long> cues;

	internal CriAtomExAcb(Dictionary<string, long> cues)
	{
		this.cues = cues ?? new Dictionary<string, long>();
	}

	public bool Exists(string cueName)
	{
		return cueName != null && cues.ContainsKey(cueName);
	}

	internal bool TryGetLength(string cueName, out long length)
	{
		return cues.TryGetValue(cueName, out length);
	}
}
