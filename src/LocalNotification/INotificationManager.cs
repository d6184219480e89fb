namespace LocalNotification
{
    /// <summary>
    /// A platform's way to schedule a local notification delay seconds from now.
    /// </summary>
    public interface INotificationManager
    {
        void SetNotification(string body, int delay, string title);

        void CancelAllNotification();
    }
}
