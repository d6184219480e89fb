/*
 * Plays music, sound effects, tap sounds and voices through four CRI Atom sources, and adds or
 * removes their cue sheets. Start must run first: it publishes the instance, registers the
 * built-in sheet, applies the player's volumes and starts measuring output latency, which Time
 * subtracts from the music position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Donuts;
using Donuts.Common;

/// <summary>
/// サウンド管理
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance { get; private set; }
    public string CurrentBgm { get; private set; }
    public bool IsPlaying { get; private set; }
    public bool IsReady { get; private set; }

    /// <summary>
    /// Starts at 16 and is replaced once the latency estimate finishes.
    /// </summary>
    uint latency = 16;
    public uint Latency
    {
        get { return latency; }
        set { latency = value; }
    }

    [SerializeField]
    CriAtomSource bgm;

    [SerializeField]
    CriAtomSource se;

    [SerializeField]
    CriAtomSource tapSe;

    [SerializeField]
    CriAtomSource voice;

    /// <summary>
    /// Remembered volumes for tracks whose names start with "bgm" and for all other tracks; PlayBGM
    /// picks between them on each new start.
    /// </summary>
    float normalBgmVolume = 1;
    float liveBgmVolume = 1;

    const string BuiltInBGM = "bgm_001";

    public void Start()
    {
        Instance = this;
        CriAtom.AddCueSheet(null, "BuiltIn.acb", "BuiltIn.awb");
        SetVolume(Player.Instance.Option);
        IsReady = true;
        StartCoroutine(getLatency());
    }

    IEnumerator getLatency()
    {
        // Polls once per frame until the estimator reports Done, then keeps its estimate and shuts
        // the module down.
        CriAtomExLatencyEstimator.InitializeModule();
        while (CriAtomExLatencyEstimator.GetCurrentInfo().status != CriAtomExLatencyEstimator.Status.Done) yield return null;
        latency = (uint)CriAtomExLatencyEstimator.GetCurrentInfo().estimated_latency;
        Debugger.Log("Latency: " + latency);
        CriAtomExLatencyEstimator.FinalizeModule();
    }

    public void PlayBGM(BgmID id)
    {
        // Ids not listed here play nothing, and every case calls the string overload without
        // looping.
        switch(id)
        {
            case BgmID.Title: PlayBGM(BuiltInBGM); break;
            case BgmID.MyPage: PlayBGM("bgm_003"); break;
            case BgmID.UserBattle: PlayBGM("bgm_012"); break;
            case BgmID.PvP: PlayBGM("bgm_013"); break;
            case BgmID.PvPRareBoss: PlayBGM("bgm_014"); break;
            case BgmID.PerforMatch: PlayBGM("bgm_system_001"); break;
            case BgmID.PerforMatchBattle: PlayBGM("bgm_system_002"); break;
            case BgmID.Credit: PlayBGM("bgm_002"); break;
        }
    }

    public void PlayBGM(string name, bool loop = false)
    {
        bgm.loop = loop;
        name = name.Replace(".caf", string.Empty);
        // Asking for the current track while it plays only updates the loop flag; a paused or
        // stopped track restarts from its beginning.
        if (CurrentBgm != name || !IsPlaying)
        {
            if (CurrentBgm != name)
            {
                // The built-in sheet stays loaded from Start, while other tracks' sheets are
                // removed when replaced and added when first played.
                if (CurrentBgm != BuiltInBGM) UnLoadCue(CurrentBgm);
                if (name != BuiltInBGM) LoadCue(name);
            }
            bgm.volume = name.StartsWith("bgm") ? normalBgmVolume : liveBgmVolume;
            bgm.Pause(false);
            bgm.Stop();
            bgm.player.Loop(loop);
            bgm.Play(name);
            IsPlaying = true;
        }

        CurrentBgm = name;
    }

    public void PlaySE(string name, bool stopPrev = false)
    {
        if (stopPrev) se.Stop();
        se.Play(name);
    }

    public void PlaySE(SE name, bool stopPrev = false)
    {
        if (stopPrev) se.Stop();
        // For example, an SE value of 7 plays se_007.
        se.Play("se_" + ((int)name).ToString("000"));
    }

    public void PlayTapSE(string name)
    {
        if (Player.Instance.Option.LiveStage.SE) tapSe.Play(name);
    }

    public void Pause()
    {
        // Clearing IsPlaying makes the next PlayBGM of the same name restart the track, and keeps
        // IsFinished false while paused.
        IsPlaying = false;
        bgm.Pause(true);
    }

    public void StopSE()
    {
        se.Stop();
    }

    public void Unpause()
    {
        IsPlaying = true;
        bgm.Pause(false);
    }

    string cueToString(CueSheet cue, int id = -1)
    {
        var file = cue.ToString();
        // An id of -1 adds no suffix; any other id is appended as three digits, e.g. 5 gives _005.
        if (id != -1)
        {
            file += "_" + id.ToString("000");
        }
        return file;
    }

    public void LoadCue(CueSheet cue, int id = -1)
    {
        LoadCue(cueToString(cue, id));
    }

    public CriAtomExAcb LoadCue(string cue)
    {
        var file = ResourceManager.Instance.LocalFilePath + cue;
        // Only an .acb file under the resource manager's local path is added, with no .awb.
        return CriAtom.AddCueSheet(null, file + ".acb", null).acb;
    }

    public void UnLoadCue(CueSheet cue, int id = -1)
    {
        UnLoadCue(cueToString(cue, id));
    }

    public void UnLoadCue(string cue)
    {
        CriAtom.RemoveCueSheet(cue);
    }

    public void PlayVoice(string name, System.Action callback = null)
    {
        voice.Stop();
        voice.Play(name);
        // The callback runs from a per-frame poll once the voice source reports PlayEnd.
        if (callback != null) StartCoroutine(checkVoiceFinish(callback));
    }

    public void StopVoice()
    {
        voice.Stop();
        // StopAllCoroutines also drops pending voice callbacks, and the latency measurement if it
        // has not finished.
        StopAllCoroutines();
    }

    public void PlayVoiceWithLoadCue(string name, CueSheet cue, int id = -1, System.Action callback = null)
    {
        LoadCue(cue, id);
        // Combining delegates runs the unload after any given callback, or alone when the callback
        // is null, so the sheet is removed when the voice ends.
        PlayVoice(name, callback + (() => UnLoadCue(cue, id)));
    }

    IEnumerator checkVoiceFinish(System.Action callback)
    {
        while (voice.status != CriAtomSource.Status.PlayEnd) yield return null;
        callback();
    }

    public void SetBgmVolume(float volume)
    {
        // Only the source changes; the stored music volume keeps the value from SetVolume, so the
        // next new track goes back to it.
        bgm.volume = volume;
    }

    public void SetSEVolume(float volume)
    {
        se.volume = volume;
    }

    public void SetVolume(Option option)
    {
        bgm.volume = option.Sound.BgmVolume;
        se.volume = option.Sound.SEVolume;
        tapSe.volume = option.Sound.SEVolume;
        voice.volume = option.Sound.VoiceVolume;
        normalBgmVolume = option.Sound.BgmVolume;
        liveBgmVolume = option.LiveStage.Volume;
    }

    public float Time
    {
        // The music position minus the latency, divided by 1000; e.g. 5016 with latency 16 gives
        // 5.0.
        get { return (bgm.time - latency) / 1000f; }
    }

    public bool IsFinished
    {
        // A paused track never counts as finished, because Pause clears IsPlaying.
        get { return IsPlaying && bgm.status == CriAtomSource.Status.PlayEnd; }
    }
}
