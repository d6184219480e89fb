// Stand-in for CRI ADX2's CriAtomCueSheet: a loaded cue sheet's name, files and ACB.
public class CriAtomCueSheet
{
	public string name;
	public string acbFile;
	public string awbFile;
	public CriAtomExAcb acb;
}
