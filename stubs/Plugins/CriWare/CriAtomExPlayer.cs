// Stand-in for CRI ADX2's CriAtomExPlayer: only the loop switch its source reads.
public class CriAtomExPlayer
{
	internal bool looping;

	public void Loop(bool sw)
	{
		looping = sw;
	}
}
