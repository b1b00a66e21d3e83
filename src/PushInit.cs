/*
 * Keeps one instance alive across scene loads, registers a OneSignal handler for opened
 * notifications, and stores whether the opened notification carried a gift and how many diamonds.
 * The handler is static, so it reaches state only through Instance, which Awake must set and fill
 * with gifts before any notification is handled. On devices, Start reports the push subscription
 * state to analytics.
 */
using UnityEngine;
using System.Collections.Generic;


public class PushInit : MonoBehaviour {
    private bool isGiftNotification;
    private int diamondsGift;

    public static PushInit Instance;
    public List<string> gifts;

    static OneSignal.NotificationOpened windowsNotificationOpenedHandler;

    void Awake()
    {
        // A second copy is destroyed before CreateGifts runs, so the surviving list is never
        // filled twice.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        Instance = this;
        CreateGifts();
        InitializeOneSignal();
    }

    void Start ()
    {
        if (Application.isEditor)
            return;
        
        OSSubscriptionState status = OneSignal.GetPermissionSubscriptionState().subscriptionStatus;
        OBMENO_Analytics.Instance.Mixpanel_Push (status.subscribed);
    }

    private void CreateGifts()
    {
        var gift = 0;
        for (int i = 0; i < 4; i++)
        {
            // With i from 0 to 3, this gives 250, 500, 750 and 1000.
            gift = 250 + 250 * i;
            gifts.Add(gift.ToString());
        }
    }

    private void InitializeOneSignal()
    {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER").HandleNotificationOpened(HandleNotificationOpened).EndInit();
    }

    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
        OSNotificationPayload payload = result.notification.payload;
        Dictionary<string, object> additionalData = payload.additionalData;

        if (additionalData != null && additionalData.ContainsKey("gift"))
        {
            var diamonds = 1000;
            for (int i = 0; i < Instance.gifts.Count; i++)
            {
                // This matches any additional-data value, not just the gift key. {"gift":"500"}
                // yields 500, while an unmatched value keeps 1000.
                if (additionalData.ContainsValue(Instance.gifts[i]))
                {
                    diamonds = int.Parse(Instance.gifts[i]);
                    break;
                }
            }
            // SetGift is private, so it is reached by name through SendMessage.
            Instance.SendMessage("SetGift", diamonds);
        }
    }

    public void InitializeSingleton()
    {
    }

    void SetGift(int diamonds)
    {
        isGiftNotification = true;
        diamondsGift = diamonds;
    }

    void SetNotGift()
    {
        isGiftNotification = false;
        diamondsGift = 0;
    }

    public bool IsGiftNotification
    {
        get { return isGiftNotification; }
    }

    public int DiamondsGift
    {
        get { return diamondsGift; }
    }
}
