/*
 * Routes local notification requests through one lazily created per-platform implementation of
 * INotificationManager. The editor gets a stub that only logs a warning, iOS calls native
 * functions linked into the app, and every other player platform uses the Android implementation.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace LocalNotification
{
    public class LocalNotificationManager
    {

        static INotificationManager _manager;

        /// <summary>
        /// Lazily creates the implementation for the current platform on first use, and every
        /// static call goes through it.
        /// </summary>
        private static INotificationManager manager
        {
            get
            {
                if (_manager == null)
                {
                    // Checked before the platform, so the editor always gets the stub whatever the
                    // build target.
                    if (Application.isEditor)
                    {
                        _manager = new EditorNotificationManager();
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        _manager = new IOSNotificationManager();
                    }
                    else
                    {
                        _manager = new AndroidNotificationManager();
                    }
                }
                return _manager;
            }
        }

        /// <summary>
        /// delay is passed through unchanged to the platform implementation; title defaults to a
        /// placeholder that the iOS implementation ignores.
        /// </summary>
        public static void SetNotification(string message,int delay, string title = "SET TITLE!")
        {
            manager.SetNotification(message, delay, title);
        }

        public static void CancelAllNotification()
        {
            manager.CancelAllNotification();
        }
    }

    class EditorNotificationManager : INotificationManager
    {
        public void SetNotification(string body, int delay, string title)
        {
            Debug.LogWarning("Cannot register localnotification in editor!");
        }

        public void CancelAllNotification()
        { 
            Debug.LogWarning("Cannot cancel localnotification in editor!");
        }
    }

    class IOSNotificationManager : INotificationManager
    {
        /// <summary>
        /// __Internal binds to native code compiled into the iOS app itself rather than a separate
        /// library.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "setNotification")]
        private static extern void setNotification(string body, int delay);

        [DllImport("__Internal", EntryPoint = "cancelAllNotification")]
        private static extern void cancelAllNotification();

        /// <summary>
        /// title is dropped; only body and delay reach the native side.
        /// </summary>
        public void SetNotification(string body, int delay, string title)
        {
            if (CanCallMethod())
            {
                setNotification(body, delay);
            }
        }

        public void CancelAllNotification()
        {
            if (CanCallMethod())
            {
                cancelAllNotification();
            }
        }

        /// <summary>
        /// Returns false only for the macOS editor, where the native calls are skipped.
        /// </summary>
        private bool CanCallMethod()
        {
            return Application.platform != RuntimePlatform.OSXEditor;
        }

    }
}
