// Stand-in for Unity's UnityEngine.iOS namespace: the device's store review prompt (Device) and its
// local notifications (NotificationServices, in iOSNotifications.cs). The device is not rebuilt: the
// log tells what it was asked.
namespace UnityEngine.iOS
{
    public static class Device
    {
        /// <summary>Asks iOS for its rating prompt; iOS decides whether it shows (true: the call is supported).</summary>
        public static bool RequestStoreReview()
        {
            Debug.Log("iOS RequestStoreReview");
            return true;
        }
    }
}
