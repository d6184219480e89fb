/*
 * Moves one pooled note marker along an arc toward the hit point by song time, and judges taps on
 * it. A normal note is judged once. A long note spawns middle and end child notes from the same
 * pool as time passes and becomes Active when its start is hit. From then on NoteManager checks it
 * each frame through CheckLong until it is released or ends. Judgements go back to NoteManager,
 * which drops the note from its list, and to LiveStageManager for scoring and calibration gaps.
 */
using UnityEngine;
using System.Collections.Generic;

public class Note : MonoBehaviour
{
  /// <summary>
  /// Positions lie on a circle of this radius; angles are measured from BaseAngle, straight up, and
  /// mirrored per lane.
  /// </summary>
  private const float Radius = 256f;
  private const float BaseAngle = Mathf.PI / 2;
  private const float StartAngle = Mathf.PI / 12;
  private const float JustAngle = 2.766347f;
  private const float EndAngle = 2.9670596f;
  private const float FadeInRate = 0.234375f;
  private const float FadeOutRate = 0.2f;
  private const float FarAway = 10000f;
  private const int BgIndex = 1;

  public enum Type
  {
    Start,
    Middle,
    End,
  }

  public enum State
  {
    Normal = 0,
    Long = 1,
    Double = 2,
    Active = 3,
    Deactive = 0,
  }

  // Inspector Setting
  [SerializeField] private NotesContainer container;
  [SerializeField] private LiveStageManager liveStageManager;
  [SerializeField] private SsSprite anime;

  // Local
  private NoteManager manager;

  private SoundManager soundManager;

  private Transform trans;
  private NoteData data;

  private int nextChild;
  private int angleDir;
  private float hitTime;
  private int middleSeIndex;

  private Type type;
  private State state;

  private List<Note> childs = new List<Note>();

  private System.Action updateFunction;

  /// <summary>
  /// Reinitialises a pooled instance. The update routine and state are chosen from the note type,
  /// and long notes also reset their child counter and child list.
  /// </summary>
  public void SetData( NoteManager manager, NoteData data )
  {
    this.manager = manager;
    this.data = data;

    hitTime = data.HitTime;

    type = Type.Start;

    if(data.Type == NoteType.Long)
    {
      nextChild = 1;
      middleSeIndex = 0;
      childs.Clear();
      updateFunction = updateLong;
      state = data.IsDouble ? State.Double : State.Long;
    }
    else
    {
      updateFunction = updateNormal;
      state = data.IsDouble ? State.Double : State.Normal;
    }

    setDataCommon();

    trans.SetLocalPositionZ( 0f );
  }

  private void updateNormal()
  {
    var time = setPosition();
    // A miss happens once the calibrated time left falls below minus MissTime, meaning the note is
    // later than the miss window.
    if(time < -manager.MissTime)
    {
      evaluate( Evaluation.Miss );
    }

    if(Debugger.AutoPlay && time < 0f)
    {
      Evaluate( data.Pos );
    }
  }

  /// <summary>
  /// While Active, plays the trace sound each time the time left to hitTime crosses a multiple of
  /// SeBeatTime. Before that, it moves like a normal note.
  /// </summary>
  private void updateLong()
  {
    if(state == State.Active)
    {
      var time = hitTime - soundManager.Time;
      var i = (int)( time / data.SeBeatTime );
      if(middleSeIndex != i)
      {
        soundManager.PlayTapSE( "TapSE_Single_LongTrace" );
        middleSeIndex = i;
      }
    }
    else if(state != State.Normal)
    {
      // Skipped once the note has been judged back to Normal, so a finished long note no longer
      // moves.
      var time = setPosition();
      if(time < -manager.MissTime)
      {
        evaluate( Evaluation.Miss );
        setAlpha( 0 );
        state = State.Normal;
        setChildAnimation();
      }

      if(Debugger.AutoPlay && time < 0f)
      {
        Evaluate( data.Pos );
      }
    }

    // Once every child has been spawned, the parent hides only after it has returned to Normal.
    if(nextChild > data.ChildCount)
    {
      if(state == State.Normal)
      {
        gameObject.SetActive( false );
      }
      return;
    }

    // Child i appears i * ChildInterval after the parent's ShowTime, and its hit time is offset by
    // the same amount, so it follows the same path.
    if(soundManager.Time > data.ShowTime + ( nextChild * data.ChildInterval ))
    {
      var child = manager.GetNoteInstance();
      child.SetDataAsChild( this, nextChild );
      childs.Add( child );
      ++nextChild;
    }
  }

  /// <summary>
  /// Returns false for the other lane or for a tap outside every judgement window, which lets
  /// NoteManager try the next note. The time is positive when the tap is early.
  /// </summary>
  public bool Evaluate( NotePos pos )
  {
    if(data.Pos != pos)
    {
      return false;
    }

    var time = hitTime - soundManager.Time + liveStageManager.Calibration;
    var evaluation = manager.GetEvaluation( time );

    if(evaluation == Evaluation.Miss)
    {
      return false;
    }

    evaluate( evaluation );
    liveStageManager.AddGap( time );

    if(data.Type == NoteType.Long)
    {
      // A hit long note is pinned at the hit point while it is held.
      setPosition( JustAngle );
      state = State.Active;
      setAnimation();
      setChildAnimation();

      manager.AddActiveLongNote( this, data.Pos );
    }

    return true;
  }

  /// <summary>
  /// Judges the release against the long note's end time. Holding keeps the note alive until it is
  /// more than MissTime past the end, and autoplay holds until the end itself.
  /// </summary>
  public void CheckLong( bool isHolding )
  {
    var time = hitTime + data.LengthTime - soundManager.Time + liveStageManager.Calibration;
    if(isHolding && time > -manager.MissTime)
    {
      return;
    }

    if(Debugger.AutoPlay && time > 0f)
    {
      return;
    }

    var evaluation = manager.GetEvaluation( time );
    evaluate( evaluation );
    state = State.Normal;
    // A release that is not connected hides this note and restyles its children.
    if(!evaluation.IsConnected())
    {
      setAlpha( 0 );
      setChildAnimation();
    }

    // Frees this lane's active long-note slot.
    manager.AddActiveLongNote( null, data.Pos );
  }

  public void SetDataAsChild( Note parent, int i )
  {
    manager = parent.manager;
    data = parent.data;
    state = parent.state;
    updateFunction = updateChild;

    // The last child is the end note at HitTime + LengthTime. Middle notes are stacked slightly in
    // z by their index.
    if(i == data.ChildCount)
    {
      hitTime = data.HitTime + data.LengthTime;
      type = Type.End;
      trans.SetLocalPositionZ( 0f );
    }
    else
    {
      hitTime = data.HitTime + ( i * data.ChildInterval );
      type = Type.Middle;
      trans.SetLocalPositionZ( 0.01f * i );
    }

    setDataCommon();
  }

  private void updateChild()
  {
    setPosition();
  }

  ///////////////

  private void Awake()
  {
    soundManager = SoundManager.Instance;
    trans = transform;
  }

  private void Update()
  {
    updateFunction();
  }

  ///////////////

  private void setDataCommon()
  {
    // Left-lane notes swing one way and right-lane notes the mirror way.
    angleDir = data.Pos == NotePos.Left ? 1 : -1;
    // The note is parked far away until its first position update.
    trans.SetLocalPositionY( FarAway );
    setAnimation();
    setAlpha( 0 );
  }

  private void setAnimation()
  {
    anime.Animation = container.GetAnimation( type, state );
  }

  private void setAlpha( float alpha )
  {
    anime.GetPart( BgIndex ).ForceAlpha( Mathf.Clamp01( alpha ) );
  }

  private void setPosition( float angle )
  {
    // For example, angle 0 gives (0, 256), straight above the center, and positive angles move
    // left-lane notes toward negative x.
    angle = BaseAngle + ( angle * angleDir );
    trans.SetLocalPosition( Radius * Mathf.Cos( angle ), Radius * Mathf.Sin( angle ) );
  }

  /// <summary>
  /// rate runs from 0 at ShowTime to 1 at hit time: ShowTime 8, HitTime 10 and song time 9 give
  /// rate 0.5, halfway from StartAngle to JustAngle. Past the hit, the overshoot is scaled by
  /// FadeOutRate. Being 0.2 late gives rate 1.1, which becomes 0.5, so the note sits halfway to
  /// EndAngle at half alpha.
  /// </summary>
  private float setPosition()
  {
    var time = hitTime - soundManager.Time;
    var rate = 1f - ( time / ( data.HitTime - data.ShowTime ) );
    if(rate > 1f)
    {
      if(state == State.Active || type == Type.Middle)
      {
        gameObject.SetActive( false );
        return time;
      }

      rate = ( rate - 1f ) / FadeOutRate;
      setPosition( Mathf.Lerp( JustAngle, EndAngle, rate ) );
      setAlpha( 1f - rate );
      if(type == Type.End && rate > 1f)
      {
        gameObject.SetActive( false );
      }
    }
    else
    {
      setPosition( Mathf.Lerp( StartAngle, JustAngle, rate ) );
      setAlpha( rate / FadeInRate );
      // Middle notes fade out over the last FadeOutRate of their path, so rate 0.9 gives alpha
      // 0.5.
      if(type == Type.Middle && rate + FadeOutRate > 1f)
      {
        setAlpha( ( 1f - rate ) / FadeOutRate );
      }
    }

    // The returned remaining time includes calibration, matching Evaluate.
    return time + liveStageManager.Calibration;
  }

  /// <summary>
  /// Skips any child whose data no longer matches, since a pooled instance may have been given to
  /// another note.
  /// </summary>
  private void setChildAnimation()
  {
    childs.ForEach( c =>
      {
        if(c.data == data)
        {
          c.state = state;
          c.setAnimation();
        }
      } );
  }

  private void evaluate( Evaluation evaluation )
  {
    if(liveStageManager.Type == LiveType.Calibration)
    {
      if(evaluation.IsConnected())
      {
        soundManager.PlayTapSE("CalibrationTapSE");
      }
    }
    else
    {
      // The sound cue name is built from the evaluation's name, with "TraceEnd_" inserted when
      // judging an active long note's release.
      var l = state != State.Active ? string.Empty : "TraceEnd_";
      soundManager.PlayTapSE( "TapSE_Single_" + l + evaluation );
    }
    manager.RemoveNote( this );
    liveStageManager.OnEvaluated( data, evaluation );
    // Long notes stay active so their update can finish; updateLong hides them.
    if(data.Type == NoteType.Normal)
    {
      gameObject.SetActive( false );
    }
  }
}
