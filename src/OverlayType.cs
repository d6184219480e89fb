/// <summary>
/// Start, Finish, GameOver and CountDown take implicit values zero to three.
/// </summary>
public enum OverlayType
{
    Start,
    Finish,
    GameOver,
    CountDown,
}
