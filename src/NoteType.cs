/// <summary>
/// Normal is 0 and Long is 1, unlike NoteScoreType where Long is 2.
/// </summary>
public enum NoteType
{
    Normal,
    Long,
}
