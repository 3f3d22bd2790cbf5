// Stand-in for the OneSignal push plug-in: no push service is reached; the start of push
// notifications is printed and kept.
using System;

public static class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public enum OSInFocusDisplayOption { None, InAppAlert, Notification }

    public static OSInFocusDisplayOption inFocusDisplayType;
    /// <summary>The app id of the started push service, null before EndInit.</summary>
    public static string startedAppId;

    public static UnityBuilder StartInit(string appId)
    {
        return new UnityBuilder { appId = appId };
    }

    public class UnityBuilder
    {
        internal string appId;

        public UnityBuilder HandleNotificationOpened(NotificationOpened handler)
        {
            return this;
        }

        public void EndInit()
        {
            startedAppId = appId;
            Console.WriteLine("[push] notifications started");
        }
    }
}

public class OSNotificationOpenedResult
{
}
