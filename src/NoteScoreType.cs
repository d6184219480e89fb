/// <summary>
/// Long is 2, since _ takes 1, and __ through ____ take 3 to 5.
/// </summary>
public enum NoteScoreType
{
    Normal,
    _,
    Long,
    __,
    ___,
    ____,
}
