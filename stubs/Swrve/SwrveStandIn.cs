// Stand-in for the Swrve Unity SDK (engagement/analytics and in-app messages): SwrveComponent, SwrveSDK, SwrveConfig,
// in-app message types (campaigns, messages, formats, buttons, images, triggers, Point) and RESTResponse.
// No Swrve service is reachable here: the SDK starts with the campaigns of swrve-data.json (the Swrve dashboard's; with the service stand-ins' data in stubs/SeamServer),
// finds a campaign's first message for an event it triggers on and keeps sent events in a local list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SwrveUnity;
using SwrveUnity.Messaging;
using UnityEngine;

/// <summary>Holds the one SDK instance; Init creates it with the given config.</summary>
public class SwrveComponent : MonoBehaviour
{
    private static SwrveComponent _instance;

    public static SwrveComponent Instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject("SwrveComponent");
                _instance = go.AddComponent<SwrveComponent>();
            }

            return _instance;
        }
    }

    /// <summary>An SDK not yet started (Initialised false) until Init replaces it.</summary>
    public SwrveSDK SDK = new SwrveSDK(0, null, new SwrveConfig());

    public void Init(int appId, string apiKey, SwrveConfig config = null)
    {
        SDK = new SwrveSDK(appId, apiKey, config ?? new SwrveConfig());
    }
}

public class SwrveSDK
{
    public readonly int AppId;
    public readonly string ApiKey;
    public SwrveConfig config;

    /// <summary>Events recorded by NamedEvent and not yet sent.</summary>
    public readonly List<KeyValuePair<string, Dictionary<string, string>>> QueuedEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();

    private readonly List<SwrveBaseCampaign> _campaigns = new List<SwrveBaseCampaign>();

    public SwrveSDK(int appId, string apiKey, SwrveConfig config)
    {
        AppId = appId;
        ApiKey = apiKey;
        this.config = config;
    }

    public bool Initialised { get; private set; }
    public bool Destroyed { get; private set; }
    public string UserId { get; private set; }

    public void Start(string userId)
    {
        UserId = userId;
        LoadCampaigns();
        Initialised = true;
        config.ResourcesUpdatedCallback?.Invoke();
    }

    public List<SwrveBaseCampaign> GetCampaigns() => new List<SwrveBaseCampaign>(_campaigns);

    /// <summary>The first message of a campaign triggered by the event, or null.</summary>
    public SwrveBaseMessage GetBaseMessage(string eventName, IDictionary<string, string> payload = null)
    {
        foreach (var campaign in _campaigns)
        {
            if (campaign is SwrveMessagesCampaign messages && messages.Messages.Count > 0
                && campaign.GetTriggers().Exists(t => t.GetEventName() == eventName))
            {
                return messages.Messages[0];
            }
        }

        return null;
    }

    public void NamedEvent(string name, Dictionary<string, string> payload = null)
    {
        QueuedEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(name, payload));
    }

    public void SendQueuedEvents() => QueuedEvents.Clear();

    /// <summary>Impressions: the formats the app reported shown, in order.</summary>
    public readonly List<SwrveMessageFormat> ShownFormats = new List<SwrveMessageFormat>();

    public void MessageWasShownToUser(SwrveMessageFormat format) => ShownFormats.Add(format);

    public void ButtonWasPressedByUser(SwrveButton button)
    {
    }

    /// <summary>The SDK renders no message itself (the app shows campaigns in its own popups), so none is ever displaying.</summary>
    public bool IsMessageDisplaying() => false;

    public void DismissMessage()
    {
    }

    public string GetAppStoreLink(int appId) => null;

    /// <summary>A blank texture for an asset in the campaigns' cache, else null.</summary>
    public Texture2D LoadImage(string fileName) => File.Exists(Path.Combine(CacheFolder, fileName)) ? new Texture2D(2, 2) : null;

    private static string CacheFolder => Path.Combine(Application.persistentDataPath, "swrve");

    /// <summary>
    /// Reads the campaigns from swrve-data.json (a button's action object as its JSON text); their button images are "downloaded" blank into the cache folder, which
    /// "{cache}" in the data names (as a file URL).
    /// </summary>
    private void LoadCampaigns()
    {
        Directory.CreateDirectory(CacheFolder);
        var text = File.ReadAllText(SeamServerStub.SeamServerSettings.FindDataFile("swrve-data.json"));
        var data = JObject.Parse(text.Replace("{cache}", new Uri(CacheFolder).AbsoluteUri));
        Point P(JToken xy) => xy == null ? default : new Point((int)xy[0], (int)xy[1]);
        string Asset(JToken name)
        {
            if (name != null && !File.Exists(Path.Combine(CacheFolder, (string)name))) File.WriteAllBytes(Path.Combine(CacheFolder, (string)name), new byte[0]);
            return (string)name;
        }

        _campaigns.Clear();
        foreach (var c in data["campaigns"])
        {
            var campaign = new SwrveMessagesCampaign { Id = (int)c["id"], StartDate = (DateTime)c["start"], EndDate = (DateTime)c["end"] };
            campaign.Triggers.AddRange(c["triggers"].Select(t => new SwrveTrigger((string)t)));
            foreach (var m in c["messages"])
            {
                var message = new SwrveMessage { Campaign = campaign };
                foreach (var f in m["formats"])
                {
                    var format = new SwrveMessageFormat { Message = message, Orientation = Enum.Parse<SwrveOrientation>((string)f["orientation"]), Size = P(f["size"]) };
                    format.Buttons.AddRange(f["buttons"].Select(b => new SwrveButton
                    {
                        Name = (string)b["name"], Action = b["action"]?.ToString(Formatting.None),
                        ActionType = Enum.Parse<SwrveActionType>((string)b["type"]), Image = Asset(b["image"]), Position = P(b["position"]), Size = P(b["size"]), Message = message
                    }));
                    message.Formats.Add(format);
                }
                campaign.Messages.Add(message);
            }
            _campaigns.Add(campaign);
        }
    }

    public void SessionEnd()
    {
    }

    public void OnSwrveDestroy()
    {
        Initialised = false;
        Destroyed = true;
    }
}

namespace SwrveUnity
{
    public class SwrveConfig
    {
        public bool PushNotificationEnabled;
        public AndroidPushProvider AndroidPushProvider;
        public ISwrvePushNotificationListener PushNotificationListener;
        public ISwrveTriggeredMessageListener TriggeredMessageListener;
        public ISwrveMessageListener InAppMessageListener;
        public ISwrveCustomButtonListener InAppMessageCustomButtonListener;
        public ISwrveInstallButtonListener InAppMessageInstallButtonListener;
        public SwrveInitMode InitMode;
        public Action ResourcesUpdatedCallback;
    }
}

namespace SwrveUnity.REST
{
    public class RESTResponse
    {
        public RESTResponse(string body, Dictionary<string, string> headers = null, Helpers.WwwDeducedError error = default(Helpers.WwwDeducedError))
        {
            Body = body;
            Headers = headers;
            Error = error;
        }

        public string Body { get; }
        public Dictionary<string, string> Headers { get; }
        public Helpers.WwwDeducedError Error { get; }
    }
}

namespace SwrveUnity.Messaging
{
    public struct Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    public class SwrveTrigger
    {
        private readonly string _eventName;

        public SwrveTrigger(string eventName)
        {
            _eventName = eventName;
        }

        public string GetEventName() => _eventName;
    }

    public class SwrveBaseCampaign
    {
        public int Id;
        public DateTime StartDate;
        public DateTime EndDate;
        public readonly List<SwrveTrigger> Triggers = new List<SwrveTrigger>();
        public bool AssetsReady = true;

        public List<SwrveTrigger> GetTriggers() => Triggers;

        public bool AreAssetsReady() => AssetsReady;
    }

    public class SwrveMessagesCampaign : SwrveBaseCampaign
    {
        public readonly List<SwrveMessage> Messages = new List<SwrveMessage>();
    }

    public class SwrveBaseMessage
    {
        public SwrveBaseCampaign Campaign;
    }

    public class SwrveMessage : SwrveBaseMessage
    {
        public readonly List<SwrveMessageFormat> Formats = new List<SwrveMessageFormat>();

        /// <summary>The format for the orientation, else the first format, else null.</summary>
        public SwrveMessageFormat GetFormat(SwrveOrientation orientation)
        {
            var match = Formats.Find(f => f.Orientation == orientation);
            return match ?? (Formats.Count > 0 ? Formats[0] : null);
        }
    }

    public class SwrveMessageFormat
    {
        public SwrveMessage Message;
        public SwrveOrientation Orientation;
        public Point Size;
        public readonly List<SwrveButton> Buttons = new List<SwrveButton>();
        public readonly List<SwrveImage> Images = new List<SwrveImage>();

        public bool Dismissed { get; private set; }

        public void Dismiss() => Dismissed = true;
    }

    public class SwrveButton
    {
        public string Name;
        public string Action;
        public SwrveActionType ActionType;
        public int AppId;
        public string Image;
        public Point Position;
        public Point Size;
        public SwrveMessage Message;
        public bool Pressed;
    }

    public class SwrveImage
    {
        public string File;
        public Point Position;
        public Point Size;
    }
}
