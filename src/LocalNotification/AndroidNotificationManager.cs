using UnityEngine;

namespace LocalNotification
{
    /// <summary>
    /// Hands the notification to the native plugin through the Java bridge. The plugin's class name
    /// is not in the code; the one below is this build's choice.
    /// </summary>
    class AndroidNotificationManager : INotificationManager
    {
        private const string PluginClass = "localnotification.LocalNotification";

        public void SetNotification(string body, int delay, string title)
        {
            if (!CanCallMethod())
            {
                Debug.LogWarning("Cannot register localnotification outside Android!");
                return;
            }
            using (var plugin = new AndroidJavaClass(PluginClass))
            {
                plugin.CallStatic("setNotification", title, body, delay);
            }
        }

        public void CancelAllNotification()
        {
            if (!CanCallMethod())
            {
                Debug.LogWarning("Cannot cancel localnotification outside Android!");
                return;
            }
            using (var plugin = new AndroidJavaClass(PluginClass))
            {
                plugin.CallStatic("cancelAllNotification");
            }
        }

        private bool CanCallMethod()
        {
            return Application.platform == RuntimePlatform.Android;
        }
    }
}
