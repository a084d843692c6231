/*
 * Stores the data for a host notification: weighted text options, display flags and callbacks.
 * Named notifications are kept in a ScriptableObject as a list of key/notification pairs. A caller
 * looks up a notification by key, then calls GetOption to draw one option by weight. That option's
 * FullText joins its paragraphs into the text to show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Modules.HostNotifications
{
    [Serializable]
    public class HostNotification
    {
        /// <summary>
        /// Candidate texts for this notification. GetOption picks one of them by weight.
        /// </summary>
        public List<HostNotificationOption> Options;
        public bool BlockTouches { get; set; }
        public string FTUEId { get; set; }
        public bool ShowDynamicOverlay { get; set; }
        public HostNotificationType NotificationType { get; set; }
        public Action OnCloseCallback;
        public Action<int> PageShownCallback;
        /// <summary>
        /// Marked NonSerialized, so these arguments are never saved with the asset and exist only
        /// at runtime.
        /// </summary>
        [NonSerialized] public object[] Args;

        public bool AutoClose { get; set; }

        /// <summary>
        /// Returns null for an empty list and the single entry for a one-item list, without reading
        /// its weight. Otherwise it draws a value from 1 to the total weight, since an int
        /// Random.Range excludes its max. It then walks the running sum and returns the last
        /// positive-weight option reached before the sum meets the draw. Example: weights 2 and 3
        /// give a draw of 1 to 5. A draw of 2 stops at the second option (sum 2 ≥ 2) and returns
        /// the first. A draw of 3 returns the second. Zero-weight options are never chosen, so if
        /// every weight is zero the result is null.
        /// </summary>
        public HostNotificationOption GetOption()
        {
            if (Options.Count == 0)
            {
                return null;
            }
            else if (Options.Count == 1)
            {
                return Options[0];
            }
            else
            {
                int totalWeight = 0;
                Options.ForEach(option => totalWeight += option.Weight);
                var selectedWeight = UnityEngine.Random.Range(1, totalWeight + 1);
                var walking = 0;
                HostNotificationOption selectedOption = null; // never return nulls if possible
                foreach (var option in Options)
                {
                    if (walking >= selectedWeight)
                    {
                        break;
                    }
                    if (option.Weight > 0)
                        selectedOption = option;
                    walking += option.Weight;
                }

                return selectedOption;
            }
        }
    }
    
    [Serializable]
    public class HostNotificationOption
    {
        public List<String> Paragraphs;
        public int Weight = 1;

        public String FullText
        {
            get
            {
                // Paragraphs are joined with no separator between them.
                var text = new System.Text.StringBuilder();
                foreach (var paragraph in Paragraphs)
                {
                    text.Append(paragraph);
                }
                return text.ToString();
            }
        }
    }

    public class HostNotificationDictionary : ScriptableObject
    {
        public List<KeyNotificationPair> Notifications;

        public HostNotification Get(string key)
        {
            // With duplicate keys the first matching pair wins. A missing key gives null rather
            // than an exception.
            var notification = Notifications.Find(notification => notification.Key == key);
            if (notification == null)
            {
                return null;
            }
            return notification.Notification;
        }
    }
    
    [Serializable]
    public class KeyNotificationPair
    {
        public String Key;
        public HostNotification Notification;
    }
}
