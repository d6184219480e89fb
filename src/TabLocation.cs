/// <summary>
/// The value is the tab's index in TabManager.Tabs.
/// </summary>
public enum TabLocation
{
    First = 0,
    Second = 1,
    Third = 2,
    Fourth = 3,
}
