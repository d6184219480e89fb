/*
 * Holds the chart's note list and drives it against the song clock. Update spawns pooled Note
 * objects when their show time arrives, routes lane taps to the first live note that accepts them,
 * and passes held-input state to the active long note in each lane. GetEvaluation turns a timing
 * offset into a judgement using config windows scaled by the level's beat time. While a skill's
 * bonus window runs, some judgements are upgraded.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoteManager : LiveStageJsonHead<NoteData>
{
  private const int AddEvaluationTargetMin = 3;
  private const int AddEvaluationTargetMax = 4;

  public float MissTime { get; private set; }
  public bool IsAddEvaluation { get { return addEvaluationTime > 0f; } }

  private Note activeLongNoteLeft;
  private Note activeLongNoteRight;
  private float[] evaluationTimes;
  private float addEvaluationTime;

  private int nowIndex;

  private bool isCalibration;

  private List<Note> notes = new List<Note>();

  private SimplePool<Note> notePool;

  public void Initialize( LevelData levelData, Note noteBase, bool isCalibration )
  {
    var prev = string.Empty;
    for(int i = 0; i < _datalist.Length; i++)
    {
      _datalist[i].Initialize( levelData );

      // Two consecutive entries with the same _hit value are both marked double.
      if(prev == _datalist[i]._hit)
      {
        _datalist[i - 1].IsDouble = true;
        _datalist[i].IsDouble = true;
      }

      prev = _datalist[i]._hit;
    }

    this.isCalibration = isCalibration;

    // Windows are multiplied by levelData.BeatTime, and in calibration every window is first
    // replaced by one fixed length. MissTime is the window at index 1.
    evaluationTimes = LiveStageConfig.Instance._early_normal_note_evaluations;
    for(int i = 0; i < evaluationTimes.Length; i++)
    {
      if(isCalibration)
      {
        evaluationTimes[i] = LiveStageConfig.Instance._user_calibrate_hit_length;
      }

      evaluationTimes[i] *= levelData.BeatTime;
    }
    MissTime = evaluationTimes[1];

    notePool = new SimplePool<Note>( noteBase );
  }

  public void Update( float time, InputManager input )
  {
    // Entries are spawned in list order, so one whose ShowTime is still ahead holds back every
    // entry after it.
    while(nowIndex < _datalist.Length)
    {
      var remain = _datalist[nowIndex].ShowTime - time;
      if(remain > 0f)
      {
        break;
      }

      var note = GetNoteInstance();
      note.SetData( this, _datalist[nowIndex] );
      notes.Add( note );
      ++nowIndex;
    }

    // Calibration judges any tap on the left lane only, and skips long notes and the bonus window.
    if(isCalibration)
    {
      if(input.AnyStart)
      {
        checkEvaluate( NotePos.Left );
      }
      return;
    }

    // Clears the bonus once the song passes its end time.
    if(IsAddEvaluation && time > addEvaluationTime)
    {
      addEvaluationTime = 0f;
    }

    if(input.LeftStart)
    {
      checkEvaluate( NotePos.Left );
    }

    if(input.RightStart)
    {
      checkEvaluate( NotePos.Right );
    }

    if(activeLongNoteLeft != null)
    {
      activeLongNoteLeft.CheckLong( input.Left );
    }

    if(activeLongNoteRight != null)
    {
      activeLongNoteRight.CheckLong( input.Right );
    }
  }

  /// <summary>
  /// One tap judges at most one note: the earliest spawned note that accepts it.
  /// </summary>
  private void checkEvaluate( NotePos pos )
  {
    foreach(var note in notes)
    {
      if(note.Evaluate( pos ))
      {
        break;
      }
    }
  }

  /// <summary>
  /// Checks windows from the highest index down and returns the first index whose window holds
  /// |time|. With five windows, |time| inside window 3 but not window 4 gives (Evaluation)3, or
  /// (Evaluation)4 while the bonus is on, since indices 3 and 4 are raised by one.
  /// </summary>
  public Evaluation GetEvaluation( float time )
  {
    time = Mathf.Abs( time );
    for(int i = evaluationTimes.Length - 1; i > (int)Evaluation.Miss; i--)
    {
      if(time < evaluationTimes[i])
      {
        if(IsAddEvaluation && i >= AddEvaluationTargetMin && i <= AddEvaluationTargetMax)
        {
          return (Evaluation)( i + 1 );
        }
        return (Evaluation)i;
      }
    }
    return Evaluation.Miss;
  }

  public Note GetNoteInstance()
  {
    return notePool.GetInstance();
  }

  public void RemoveNote( Note note )
  {
    notes.Remove( note );
  }

  /// <summary>
  /// Passing null clears the lane's slot.
  /// </summary>
  public void AddActiveLongNote( Note note, NotePos pos )
  {
    if(pos == NotePos.Left)
    {
      activeLongNoteLeft = note;
    }
    else
    {
      activeLongNoteRight = note;
    }
  }

  public void SetAddEvaluationTime( float time )
  {
    addEvaluationTime = time;
  }
}
