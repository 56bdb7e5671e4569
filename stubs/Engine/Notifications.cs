// Stands in for the device's local notifications: this machine has none to show or clear.
namespace UnityEngine.iOS
{
    public static class NotificationServices
    {
        public static void ClearLocalNotifications() { }
        public static void CancelAllLocalNotifications() { }
    }
}
