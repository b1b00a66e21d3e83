/*
 * Lists notification permission states; zero, NotDetermined, is the default value.
 */
using UnityEngine;

public enum OSNotificationPermission {
    NotDetermined = 0,
    Authorized = 1,
    Denied = 2
}
