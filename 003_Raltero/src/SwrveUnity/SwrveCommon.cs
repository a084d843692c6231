using System.Collections.Generic;
using SwrveUnity.Device;
using SwrveUnity.Helpers;
using UnityEngine;

namespace SwrveUnity
{
    /// <summary>
    /// Push callbacks. Both receive the notification payload as a dictionary of JSON keys to
    /// values.
    /// </summary>
    public interface ISwrvePushNotificationListener
    {
        /// <summary>
        /// Called when a notification arrives.
        /// </summary>
        void OnNotificationReceived(Dictionary<string, object> notificationJson);
        /// <summary>
        /// Called when the app is opened from a notification, a separate event from receipt.
        /// </summary>
        void OnOpenedFromPushNotification(Dictionary<string, object> notificationJson);
    }

    /// <summary>
    /// The Stack variable indicates which Swrve stack this instance of SwrveSDK talks to:
    /// Stack.US, which uses https://api.swrve.com/ and https://content.swrve.com.
    /// Stack.EU, which uses https://api.eu.swrve.com/ and https://content.eu.swrve.com/.
    /// </summary>
    public enum Stack
    {
        /// <summary>
        /// US = 0
        /// </summary>
        US,
        /// <summary>
        /// EU = 1
        /// </summary>
        EU
    }

    /// <summary>
    /// SDK initialization modes
    /// </summary>
    public enum SwrveInitMode
    {
        /// <summary>
        /// Auto mode is for automatic QA campaigns + iOS device/player resets
        /// </summary>
        AUTO = 0,

        /// <summary>
        /// Managed mode can be used for more advanced configurations
        /// </summary>
        MANAGED = 1
    }

    /// <summary>
    /// Which push service; think of this as the answer to "To whom will I send a notification to?"
    /// </summary>
    public enum AndroidPushProvider
    {
        /// <summary>
        /// Amazon ADM. ADM stands for Amazon Device Messaging service.
        /// For marketing materials on Amazon's messaging service, see https://developer.amazon.com/appsandservices/apis/engage/device-messaging
        /// </summary>
        AMAZON_ADM = 0,

        /// <summary>
        /// Firebase is a mobile platform that helps you quickly develop high-quality apps.
        /// For the current marketing materials on Firebase please see https://firebase.google.com and for FCM (Firebase Cloud Messaging) see https://firebase.google.com/products/cloud-messaging/
        /// </summary>
        GOOGLE_FIREBASE = 1,

        /// <summary>
        /// Use undefined push provider.
        /// </summary>
        NONE = 2
    }
}
