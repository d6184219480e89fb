/*
 * Runs one live stage play from loading to result. Start reads the scene's load parameter and
 * chains asset and chart loads on a TaskQueue. It then takes either a stripped test or calibration
 * setup or a full normal setup, fades in, and plays a start overlay before the music begins. Each
 * frame, Update feeds song time and input into the note and effect managers until the song
 * finishes, and notes report judgements back through OnEvaluated and AddGap. The finish overlay
 * then sends results: calibration adjusts the saved offset, normal play posts to the API, and PvP
 * hands a request builder to its result scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Donuts.Common;
using Donuts.Network;

public class LiveStageManager : MonoBehaviour
{
  /// <summary>
  /// Real-time seconds the scene change waits after the finish sound starts. It is counted with
  /// realtimeSinceStartup because timeScale may be zero at that point.
  /// </summary>
  private const float FinishSEWaitTime = 4f;

  /// <summary>
  /// Test and calibration runs load this music number instead of one from the server data, giving
  /// bundle "m98" and chart "M98.cs".
  /// </summary>
  private const int TestMusicID = 98;
  private const int LiveStageFps = 60;
  /// <summary>
  /// Calibration needs at least this many recorded gaps before it changes the saved offset.
  /// </summary>
  private const int CalibrationAcceptCount = 4;

  // Original Components
  [SerializeField] private HPManager              hpManager;
  [SerializeField] private ScoreManager           scoreManager;
  [SerializeField] private SistersTimeManager     sistersTimeManager;
  [SerializeField] private LiveStageUnitManager   unitManager;
  [SerializeField] private Note                   noteBase;
  [SerializeField] private SsSprite               bg;
  [SerializeField] private TapButton              tapButton;
  [SerializeField] private SsSprite               pauseButton;
  [SerializeField] private SsAnimation            pauseDataDeactive;
  [SerializeField] private PauseMenu              pauseMenu;
  [SerializeField] private GameObject             noteLine;
  [SerializeField] private HitItem[]              hitItems;
  [SerializeField] private SsSprite               overlayAnime;
  [SerializeField] private SsAnimation[]          overlayDatas;
  [SerializeField] private LiveStageFade          fader;

  // Data
  private LevelData                         levelData;
  private NoteManager                       noteManager;
  private EffectManager                     effectManager;
  private SoundManager                      soundManager;
  private InputManager                      inputManager;
  private NetworkModel.ResLiveStageStart    data;
  private bool                              isStarted;
  /// <summary>
  /// A deferred LINQ query over data.unitMemberList, so it is re-run each time it is enumerated:
  /// once on cue load and again on cue unload. It is only set in normal and PvP runs.
  /// </summary>
  private IEnumerable<int>                  charaIds;
  private SsAnimation[]                     bgDatas;
  /// <summary>
  /// Real-time deadline set when the finish sound plays; checkPlayingFinishSE waits until it
  /// passes. It is zero until then, so the wait would end at once.
  /// </summary>
  private float                             finishSEWaitTime;

  public LiveType Type { get; private set; }
  public bool IsTest { get { return Type == LiveType.Test || Type == LiveType.Calibration; } }
  /// <summary>
  /// Time offset added to each note's timing. It is the integer option value times
  /// _user_calibrate_delta, set in the last load step.
  /// </summary>
  public float Calibration { get; private set; }

  private void Start()
  {
    // Raised for play; MoveScene lowers it back to Boot.DefaultFps before leaving.
    Application.targetFrameRate = LiveStageFps;

    SceneManager.Instance.AddCurrentSceneObject( gameObject );

    // get load data.
    var p = SceneManager.Instance.LoadParameter as LiveStageLoadParameter;
    // Data is null for parameters built without start data; only the non-test paths read it.
    data = p.Data;
    Type = p.Type;

    soundManager = SoundManager.Instance;

    // Steps run in enqueue order, and the hand-written steps below call queue.Next to let the next
    // one start. Later steps rely on fields set by earlier ones, such as levelData, bg.Animation
    // and noteManager.
    var queue = new TaskQueue();

    var sig = new ConfigSignature( queue );

    sig.EnqueueLoadJson<LiveStageConfig.Loader>(() => "InGameConfig");

    // Formatted to two digits: music 7 gives "07", so the bundle is "m07" and the level file
    // "M07.cs".
    var musicId = (IsTest ? TestMusicID : data.musicId).ToString( "00" );

    queue.Enqueue( () =>
      {
        var bundleManager = BundleManager.Instance;
        bundleManager.Load( "m" + musicId, ab =>
          {
          // A failed bundle leaves an empty list, so ChangeBG finds nothing. The queue moves on
          // only once the popup is confirmed.
          if(ab == null) {
            bgDatas = new SsAnimation[0];
            SimplePopup.OkMessageWindow("背景の読み込みに失敗しました", queue.Next);
          } else {
            bgDatas = ab.LoadAllAssets<SsAnimation>();
            // The first animation by name becomes the starting background.
            bg.Animation = bgDatas.OrderBy( x => x.name ).FirstOrDefault();
            bg.PlayCount = 1;
            queue.Next();
          }
          } );
      } );

    sig.EnqueueLoadJson<LevelData.Loader>(() => "M" + musicId + ".cs", lm =>
      {
        // Test runs index the level list by the LiveType value itself. Normal runs use difficulty
        // minus one, so difficulty 1 reads entry 0.
        levelData = lm[(int)(IsTest ? Type : (LiveType)( data.difficulty - 1))];
        levelData.Initialize();
      } );

    // Needs levelData from the previous step to build the chart name.
    sig.EnqueueLoadJson<NoteManager>(() => levelData._chart_resource + ".nc", nm =>
      {
        noteManager = nm;
        noteManager.Initialize( levelData, noteBase, Type == LiveType.Calibration );
      } );

    pauseMenu.Initialize( queue, IsTest );

    inputManager = new InputManager( pauseButton.transform.position );

    if(IsTest)
    {
      initializeForTest();
    }
    else
    {
      initializeForNormal(queue, sig);
    }

    // Final step: runs after every load queued above, including the normal-only ones added in
    // initializeForNormal.
    queue.Enqueue( () =>
      {
        // SE
        soundManager.LoadCue( CueSheet.LiveSE );

        // Calibration
        Calibration = p.Calibration * LiveStageConfig.Instance._user_calibrate_delta;

        overlayAnime.SetHideOnFinished();

        // The sequence is fade white, remove the loader object, fade back, then play the start
        // overlay. Music and input start only in the overlay's finish callback, after timeScale is
        // restored from the zero that PlayOverlay sets.
        fader.WhiteOut( () =>
          {
            // Destroy preload object
            Destroy( FindObjectOfType<LiveStageLoader>().gameObject );

            fader.WhiteIn( () =>
              {
                PlayOverlay( OverlayType.Start, () =>
                  {
                    Time.timeScale = 1f;
                    soundManager.PlayBGM( levelData._song_resource, false );
                    isStarted = true;
                  } );
              } );
          } );

        // Garbage Collect
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
      } );

    queue.Start();
  }

  /// <summary>
  /// Destroys the score, HP, unit and extra-time objects, so the rest of this class guards their
  /// use with IsTest. Calibration also removes the note line and the left tap button, and lifts the
  /// note parent 10000 units up out of the play layout while notes are still judged.
  /// </summary>
  private void initializeForTest()
  {
    Destroy( scoreManager.gameObject );
    Destroy( hpManager.gameObject );
    Destroy( unitManager.gameObject );
    Destroy( sistersTimeManager.gameObject );
    if(Type == LiveType.Calibration)
    {
      Destroy( noteLine.gameObject );
      tapButton.DeleteLeft();
      noteBase.transform.parent.AddLocalPositionY( 10000f );
    }
  }

  /// <summary>
  /// Queues the normal-only work after the note chart step, in this order: character voice cues,
  /// the effect chart, member textures, then manager setup once all of those are done.
  /// </summary>
  private void initializeForNormal( TaskQueue queue, ConfigSignature sig )
  {
    charaIds = data.unitMemberList
      .Select( m => m.CharaId )
      .Where( i => i != 0 )
      .Distinct();

    charaIds.ForEach( i =>
      {
        soundManager.LoadCue( CueSheet.general, i );
      } );

    // Background and tap-button speed come from the level's measure time: the config frame
    // constant divided by MeasureTime. For the background this is further divided by its animation
    // FPS, which reads the bg.Animation set in the bundle step.
    sig.EnqueueLoadJson<EffectManager>(() => levelData._chart_resource + ".ec", em =>
      {
        effectManager = em;
        effectManager.Initialize( levelData, this, unitManager );

        var speed = LiveStageConfig.Instance._song_time_sprite_studio_frame / levelData.MeasureTime;
        bg.Speed = speed / bg.Animation.FPS;
        tapButton.SetSpeed( speed );
      } );

    data.unitMemberList.ForEach( m => m.LoadLiveStageTextures( queue ) );

    // Runs after the texture loads queued just above, and needs noteManager from the chart step.
    queue.Enqueue( () =>
      {
        unitManager.Initialize( data, noteManager );
        hpManager.Initialize( (int)data.unitTotalTension );
        scoreManager.Initialize( levelData._target_score );

        queue.Next();
      } );

    // PvP shows the inactive pause button; Update also opens the pause menu only for Normal runs.
    if(Type == LiveType.Pvp)
    {
      pauseButton.Animation = pauseDataDeactive;
    }
  }

  private void Update()
  {
    if(!soundManager.IsPlaying)
    {
      return;
    }

    // Nothing below runs until the start overlay's callback sets isStarted.
    if(isStarted)
    {
      inputManager.UpdateState();

      if(inputManager.PauseStart && Type == LiveType.Normal)
      {
        soundManager.PlaySE( SE.ButtonTap );
        pauseMenu.Show();
      }

      // Effect data is only loaded for non-test runs.
      if(!IsTest)
      {
        effectManager.Update( soundManager.Time );
      }

      // Notes are spawned, moved and judged against the song clock rather than frame time.
      noteManager.Update( soundManager.Time, inputManager );

      tapButton.UpdateState( inputManager, noteManager.IsAddEvaluation );

      // Starts the finish overlay, whose end calls sendResult. It also sets the real-time deadline
      // that MoveScene waits for, so the finish sound is heard before the scene changes.
      if(soundManager.IsFinished)
      {
        PlayOverlay( OverlayType.Finish, sendResult );
        finishSEWaitTime = Time.realtimeSinceStartup + FinishSEWaitTime;
        soundManager.PlaySE("InGameSE_InGameFinish");
      }
    }
  }

  /// <summary>
  /// Called by Note for each judgement. Calibration runs skip it entirely. Test runs skip the
  /// score, HP and extra-time updates, whose objects were destroyed, but still play the hit item
  /// for the note's lane.
  /// </summary>
  public void OnEvaluated( NoteData data, Evaluation evaluation )
  {
    if(Type == LiveType.Calibration)
    {
      return;
    }

    if(!IsTest)
    {
      sistersTimeManager.AddPoint( evaluation );
      // During extra time the current group's extra base score replaces the normal one.
      var scoreBase = sistersTimeManager.IsExtra
        ? unitManager.NowExBaseScore
        : unitManager.NowBaseScore;
      scoreManager.Calculate( data, evaluation, scoreBase );
      hpManager.UpdateHP( evaluation );
    }

    hitItems[(int)data.Pos].Play( evaluation, scoreManager.NowTapScore, !IsTest );
  }

  private List<float> gapList = new List<float>();
  /// <summary>
  /// Records the signed timing offset of each accepted tap, positive when early. sendResult
  /// averages these to correct calibration.
  /// </summary>
  public void AddGap(float gap)
  {
    gapList.Add(gap);
    Debugger.Log("[Gap Avg] " + (gapList.Average()));
  }

  /// <summary>
  /// Maps a file name to its animation name by cutting at the first dot and adding "_ssa", so
  /// "bg02.png" becomes "bg02_ssa". A name without a dot makes Substring throw, and an unmatched
  /// name sets a null animation.
  /// </summary>
  public void ChangeBG(string name)
  {
    name = name.Substring( 0, name.IndexOf('.') ) + "_ssa";
    bg.Animation = bgDatas.FirstOrDefault(d => d.name == name);
    bg.SimpleReplay();
  }

  /// <summary>
  /// Freezes song and game time while the overlay plays, so callers must restore timeScale, as the
  /// start callback and MoveScene do. The finish handler is replaced each call, not added to.
  /// </summary>
  public void PlayOverlay( OverlayType type, System.Action onFinish )
  {
    soundManager.Pause();
    Time.timeScale = 0f;
    overlayAnime.Animation = overlayDatas[(int)type];
    overlayAnime.AnimationFinished = _ =>
    {
      onFinish();
    };
    overlayAnime.SimpleReplay();
  }

  private void sendResult()
  {
    // Test runs return to the previous scene; calibration first writes success or failure into the
    // back parameter.
    if(IsTest)
    {
      if(Type == LiveType.Calibration)
      {
        var param = SceneManager.Instance.BackParameter as OptionLoadParameter;

        if(gapList.Count >= CalibrationAcceptCount)
        {
          param.Result = MessageID.CalibrationSuccess;
          // Converts the average gap back to option steps. With delta 0.01 and an average gap of
          // 0.035, the value is 3.5, truncated to 3, so the option drops by 3.
          param.Option.LiveStage.Calibration -= (int)(gapList.Average() / LiveStageConfig.Instance._user_calibrate_delta);
        }
        else
        {
          param.Result = MessageID.CalibrationFailed;
        }
      }

      // PlayOverlay left time frozen.
      Time.timeScale = 1f;

      fader.WhiteOut(() =>
        {
          SceneManager.Instance.Back();
        } );

      return;
    }

    if(Type == LiveType.Normal)
    {
      // Api
      var req = ApiClient.Instance.MakeRequest<NetworkModel.ResLiveStageResult>(createResultParam());
      req.DoRetry = true;
      req.OnSuccess += res =>
        {
          // The scene moves on only when the API call succeeds.
          var p = new LiveStageResultLoadParameter( data.unitMemberList, scoreManager, res );
          MoveScene( SubScene.LiveStageResult, p );
        };

      StartCoroutine( req.Connect() );
    }
    else if (Type == LiveType.Pvp)
    {
      // Pvp
      var sessionId = Player.Instance.GetSession<long>( SessionKey.PvpSessionId, 0 );
      // PvP passes a factory instead of sending here. Each call builds the same fields plus
      // SessionId, which is 0 when no session is stored.
      var p = new PvpResultLoadParameter( data.unitMemberList, scoreManager,
        () =>
        {
          var param = createResultParam();
          param.AddParam( new StringParam<long>( "SessionId", sessionId ) );
          return param;
        } );
      MoveScene( SubScene.PvpResult, p );
    }
  }

  public void SendResultForDebug()
  {
    sendResult();
  }

  /// <summary>
  /// Only playId, score, maxCombo and the judgement list vary; result is always 1 and the three
  /// counts are always 0.
  /// </summary>
  private DefaultParam createResultParam()
  {
    var param = new DefaultParam();
    param.AddParam( new StringParam<long>( "playId", data.playId ) );
    param.AddParam( new StringParam<long>( "result", 1 ) );
    param.AddParam( new StringParam<long>( "score", (long)scoreManager.NowScore ) );
    param.AddParam( new StringParam<long>( "maxCombo", (long)scoreManager.MaxCombo ) );
    param.AddParam( new StringParam<long>( "totalCombo", 0L ) );
    param.AddParam( new ListParam<int>( "noteJudgeList", scoreManager.Evaluations ) );
    param.AddParam( new StringParam<long>( "countNote", 0L ) );
    param.AddParam( new StringParam<long>( "getEventNote", 0L ) );
    return param;
  }

  /// <summary>
  /// Order matters here: fade out, wait for the finish-sound deadline, then unload the character
  /// and live SE cues, and only then load the next scene.
  /// </summary>
  public void MoveScene( SubScene scene, ISceneLoadParameter param = null )
  {
    // Lower the FPS to make page transitions smoother.
    Application.targetFrameRate = Boot.DefaultFps;
    Time.timeScale = 1f;

    fader.WhiteOut( () =>
      {
        StartCoroutine( checkPlayingFinishSE( () =>
          {
            charaIds.ForEach(id => soundManager.UnLoadCue( CueSheet.general, id ) );
            soundManager.UnLoadCue( CueSheet.LiveSE );

            SceneManager.Instance.LoadSubScene( scene, param, false, false );
          } ));
      } );
  }

  /// <summary>
  /// Polls each frame against real time, so it still finishes while timeScale is zero.
  /// </summary>
  private IEnumerator checkPlayingFinishSE( System.Action callback )
  {
    while(finishSEWaitTime > Time.realtimeSinceStartup)
    {
      yield return null;
    }

    callback();
  }

  /// <summary>
  /// The touch swipe effect stays hidden while this object is enabled.
  /// </summary>
  private void OnEnable()
  {
    TouchSwipeEffect.Instance.Hide();
  }

  private void OnDisable()
  {
    TouchSwipeEffect.Instance.Show();
  }

  /// <summary>
  /// Shows the pause menu when the app resumes while the song is playing.
  /// </summary>
  private void OnApplicationPause( bool isPausing )
  {
    if(!isPausing && soundManager.IsPlaying)
      pauseMenu.Show();
  }
}
