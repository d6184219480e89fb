/// <summary>
/// Contract for registering, checking and reading a notification token and checking remote
/// notifications.
/// </summary>
public interface INotification
{
    void RegisterToken();
    bool HasToken();
    string GetToken();

    void CheckRemoteNotifications();
}
