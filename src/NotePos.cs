/// <summary>
/// Two sides, Left and Right, with implicit values zero and one.
/// </summary>
public enum NotePos
{
    Left,
    Right,
}
