// Stand-in for the OneSignal push SDK: init keeps the notification-opened handler; OpenNotification (used by the player) opens a notification with additional data; the device is subscribed.
using System.Collections.Generic;
using UnityEngine;

public static class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    static NotificationOpened openedHandler;

    static OneSignal()
    {
        Engine.OnReset += () => openedHandler = null;
    }

    public class Builder
    {
        NotificationOpened handler;

        public Builder HandleNotificationOpened(NotificationOpened handler)
        {
            this.handler = handler;
            return this;
        }

        public void EndInit()
        {
            openedHandler = handler;
            Debug.Log("OneSignal: initialized");
        }
    }

    public static Builder StartInit(string appId, string googleProjectNumber)
    {
        // The app id and Google project number are ignored, and nothing registers with the push
        // service.
        return new Builder();
    }

    public static OSPermissionSubscriptionState GetPermissionSubscriptionState()
    {
        OSPermissionSubscriptionState state = new OSPermissionSubscriptionState();
        state.subscriptionStatus = new OSSubscriptionState();
        state.subscriptionStatus.subscribed = true;
        return state;
    }

    public static void OpenNotification(Dictionary<string, object> additionalData)
    {
        OSNotificationOpenedResult result = new OSNotificationOpenedResult();
        result.notification = new OSNotification();
        result.notification.payload = new OSNotificationPayload();
        result.notification.payload.additionalData = additionalData;
        Debug.Log("OneSignal: notification opened");
        if (openedHandler != null)
        {
            openedHandler(result);
        }
    }
}

public class OSNotificationOpenedResult
{
    public OSNotification notification;
}

public class OSNotification
{
    public OSNotificationPayload payload;
}

public class OSNotificationPayload
{
    public Dictionary<string, object> additionalData;
}

public class OSPermissionSubscriptionState
{
    public OSSubscriptionState subscriptionStatus;
}

public class OSSubscriptionState
{
    public bool subscribed;
}
