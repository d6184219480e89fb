/// <summary>
/// The button numbers Input.GetMouseButton takes.
/// </summary>
public enum MouseButton
{
    LeftMouse = 0,
}
