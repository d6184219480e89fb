/*
 * Sound tab with three volume sliders bound to the shared SoundOption and a movie button. BGM and
 * SE slider changes go to the sound manager immediately, while values reach the option only on
 * Save.
 */
using UnityEngine;
using System.Collections;

public class OptionSoundPanel : OptionPanel {
	[SerializeField] private OptionItemVolume bgm;
	[SerializeField] private OptionItemVolume se;
	[SerializeField] private OptionItemVolume voice;
	[SerializeField] private OptionItemSimpleButtons movie;

	private SoundOption option;

	public override void Initialize(TaskQueue task, Option o) {
		option = o.Sound;
		bgm.Initialize(task, SpriteID.OptionHeadBgm, option.BgmVolume);
		se.Initialize(task, SpriteID.OptionHeadSE, option.SEVolume);
		voice.Initialize(task, SpriteID.OptionHeadVoice, option.VoiceVolume);

		// Voice gets no listener here, so moving its slider has no immediate effect on playback.
		bgm  .OnValueChange = v => SoundManager.Instance.SetBgmVolume(v);
		se   .OnValueChange = v => SoundManager.Instance.SetSEVolume(v);

		movie.Initialize(task, SpriteID.OptionHeadMovie, new System.Action<CanvasButton>[] {
			button => {
				button.SetType(CanvasButton.Type.PlayMovie);
				button.ButtonTapped += () => StartCoroutine(playMovie());
			}
		});
	}

	private IEnumerator playMovie() {
		// Input is blocked for one second before the movie. Sound is paused for the play call and
		// resumed two frames later.
		InputBlocker.Instance.Block();
		yield return new WaitForSeconds(1f);
		InputBlocker.Instance.Release();

		SoundManager.Instance.Pause();
		MoviePlayer.Play("movie.mp4");
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		SoundManager.Instance.Unpause();
	}

	public override void Save() {
		option.BgmVolume   = bgm.Value;
		option.SEVolume    = se.Value;
		option.VoiceVolume = voice.Value;
	}
	void OnDestroy()
	{
		// On destroy, volumes are reset from the player's stored options, which removes BGM and SE
		// previews that were never decided.
		SoundManager.Instance.SetVolume(Player.Instance.Option);
	}
}
