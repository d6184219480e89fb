/// <summary>
/// Numbered above 100000, which MyPageMenu reads as a web page rather than a SubScene; it lists
/// Invite as 100002.
/// </summary>
public enum WebViewID
{
    Inherit = 100001,
    Invite = 100002,
    News = 100003,
    Ranking = 100004,
    Help = 100005,
}
