/// <summary>
/// Values of the IsInMidair flag column of the scout picture master.
/// </summary>
public enum AnimePictStateType
{
    InMidair = 1,
}
