/*
 * Shows the current group of unit members and applies their live skills. Members are split into
 * equal consecutive groups, and ChangeGroup cycles through them with a fade and a texture swap.
 * The current group also supplies the base scores that LiveStageManager reads. ApplySkill rolls a
 * member's skill chance and routes its effect to the note, score, HP or extra-time manager, then
 * plays the skill visuals and voice.
 */
using UnityEngine;
using Donuts.Network;

public class LiveStageUnitManager : MonoBehaviour
{
  private const int BaseIndex = 1;
  private const int FaceIndex = 4;
  private const float FadeTime = 0.3f;

  [SerializeField] private SsSprite anime;
  [SerializeField] private SsSprite effect;
  [SerializeField] private ScoreManager scoreManager;
  [SerializeField] private HPManager hpManager;
  [SerializeField] private SistersTimeManager sistersTimeManager;
  [SerializeField] private SsSprite skillBG;
  [SerializeField] private SsSprite skillEffect;
  [SerializeField] private SsAnimation[] skillBGDatas;
  [SerializeField] private SsAnimation[] skillEffectDatas;

  private NetworkModel.ResLiveStageStart data;
  private NoteManager noteManager;

  private int groupCount;
  private int groupMemberCount;

  private int currentGroup;

  public int NowBaseScore { get { return (int)data.groupList[currentGroup].normalTimeValue; } }
  public int NowExBaseScore { get { return (int)data.groupList[currentGroup].sistersTimeValue; } }

  public void Initialize( NetworkModel.ResLiveStageStart data, NoteManager noteManager )
  {
    this.data = data;
    this.noteManager = noteManager;
    groupCount = data.groupList.Length;
    // Uses integer division: 10 members in 2 groups gives 5 per group, and getMember reads index
    // group * 5 + slot.
    groupMemberCount = data.unitMemberList.Length / groupCount;
    setTexture();
    effect.SetHideOnFinished();
    skillBG.SetHideOnFinished();
    skillEffect.SetHideOnFinished();
  }

  public void ChangeGroup()
  {
    // Wraps back to group 0 after the last group.
    currentGroup = ( currentGroup + 1 ) % groupCount;

    effect.SimpleReplay();

    anime.Fade( FadeTime, 0f );

    // Textures swap only after the fade-out time has passed, then the sprite fades back in.
    StartCoroutine( GameUtility.WaitSeconds( () =>
      {
        setTexture();

        anime.Fade( FadeTime, 1.0f );
      }, FadeTime ) );
  }

  private void setTexture()
  {
    // Member i's base texture goes to slot BaseIndex + i and its face to FaceIndex + i, so with
    // three members these are slots 1–3 and 4–6.
    for(int i = 0; i < groupMemberCount; i++)
    {
      var m = getMember(i);
      anime.SetTextureAtIndex( BaseIndex + i, m.BaseTexture );
      anime.SetTextureAtIndex( FaceIndex + i, m.FaceTexture );
    }
  }

  private NetworkModel.UnitMember getMember(int index)
  {
    return data.unitMemberList[currentGroup * groupMemberCount + index];
  }

  public void ApplySkill( int index )
  {
    var m = getMember( index );
    if(m.SkillType == SkillType.None)
    {
      return;
    }

    // Random.Range on ints excludes 100, so a rate of 30 fires on 30 of 100 rolls, 0 never fires,
    // and 100 always does.
    if(Random.Range( 0, 100 ) >= m.liveSkillRate)
    {
      return;
    }

    switch(m.SkillType)
    {
      // The skill value is in milliseconds; the bonus window ends that long after the current song
      // time.
      case SkillType.AddEvaluation: noteManager.SetAddEvaluationTime( SoundManager.Instance.Time + ( m.liveSkillValue / 1000f ) ); break;
      case SkillType.AddScorePoint: scoreManager.AddScore( (int)m.liveSkillValue ); break;
      case SkillType.AddLifePoint: hpManager.AddHP( (int)m.liveSkillValue ); break;
      case SkillType.AddExtraPoint: sistersTimeManager.AddPoint( (int)m.liveSkillValue ); break;
    }

    skillBG.Animation = skillBGDatas[m.liveSkillKind];
    skillEffect.Animation = skillEffectDatas[m.liveSkillKind];
    // The member's face texture is applied in the replay callback.
    skillBG.Replay( () =>
      {
        skillBG.SetTextureAtName( "obj", m.FaceTexture );
      } );
    skillEffect.SimpleReplay();

    // The voice cue uses a three-digit character id, so 7 gives "vo_general_007_002_001".
    SoundManager.Instance.PlayVoice( "vo_general_" + m.CharaId.ToString( "000" ) + "_002_001" );
  }
}
