/// <summary>
/// Light is zero, so a default value selects Light.
/// </summary>
public enum PopUpAlphaType
{
    Light,
    Dark,
}
