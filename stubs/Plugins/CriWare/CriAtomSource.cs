// Stand-in for CRI ADX2's CriAtomSource: plays cues silently with a real clock that runs on the engine's frames (unscaled time);
// each cue started is logged with the source's object name ("[CriAtom] bgm Play bgm_003").
using UnityEngine;

public class CriAtomSource : MonoBehaviour
{
	public enum Status { Stop, Prep, Playing, PlayEnd, Error }

	readonly CriAtomExPlayer exPlayer = new CriAtomExPlayer();
	double elapsedMs;
	long lengthMs;
	bool paused, ticking;

	public float volume { get; set; } = 1f;
	public bool loop { get { return exPlayer.looping; } set { exPlayer.Loop(value); } }
	public CriAtomExPlayer player { get { return exPlayer; } }
	public Status status { get; private set; }
	/// <summary>Playback time in ms.</summary>
	public long time { get { return (long)elapsedMs; } }
	/// <summary>The cue last started (not a CRI member; for the host and tests).</summary>
	public string PlayingCue { get; private set; }

	/// <summary>Starts the cue from 0; a paused source stays paused until Pause(false).</summary>
	public void Play(string cueName)
	{
		PlayingCue = cueName;
		Debug.Log("[CriAtom] " + name + " Play " + cueName);
		lengthMs = CriAtom.CueLength(cueName);
		elapsedMs = 0;
		status = Status.Playing;
		if (!ticking) EngineLoop.Frame += tick;
		ticking = true;
	}

	public void Stop()
	{
		elapsedMs = 0;
		status = Status.Stop;
		unhook();
	}

	public void Pause(bool sw)
	{
		paused = sw;
	}

	void tick()
	{
		if (this == null)
		{
			unhook();
			return;
		}
		if (paused || status != Status.Playing) return;
		elapsedMs += Time.unscaledDeltaTime * 1000.0;
		if (lengthMs > 0 && !exPlayer.looping && elapsedMs >= lengthMs)
		{
			elapsedMs = lengthMs;
			status = Status.PlayEnd;
			unhook();
		}
	}

	void unhook()
	{
		if (ticking) EngineLoop.Frame -= tick;
		ticking = false;
	}

	void OnDestroy()
	{
		unhook();
	}
}
