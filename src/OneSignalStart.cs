using UnityEngine;

/// <summary>
/// Starts push notifications once and shows notifications even while the app is in focus.
/// </summary>
public class OneSignalStart : MonoBehaviour
{
    /// <summary>
    /// Not assigned or read anywhere.
    /// </summary>
    static OneSignal.NotificationOpened ph;

    void Start()
    {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
          .HandleNotificationOpened(HandleNotificationOpened)
          .EndInit();

        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }

    // Gets called when the player opens the notification.
    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }
}
