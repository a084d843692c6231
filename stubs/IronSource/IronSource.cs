// Stand-in for the ironSource mediation SDK for Unity (rewarded video ads): IronSource.Agent, IronSourceEvents,
// IronSourcePlacement, IronSourceError. No ad network is reachable here: once init has run a rewarded video is always
// available, and showing one reports it as opened, started, ended, rewarded and closed, one event per frame.
using System;
using System.Collections;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class IronSourcePlacement
{
    private readonly string _placementName;
    private readonly string _rewardName;
    private readonly int _rewardAmount;

    public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
    {
        _placementName = placementName;
        _rewardName = rewardName;
        _rewardAmount = rewardAmount;
    }

    public string getPlacementName() => _placementName;
    public string getRewardName() => _rewardName;
    public int getRewardAmount() => _rewardAmount;
}

public class IronSourceError
{
    private readonly int _code;
    private readonly string _description;

    public IronSourceError(int code, string description)
    {
        _code = code;
        _description = description;
    }

    public int getCode() => _code;
    public string getDescription() => _description;
}

/// <summary>
/// SDK callbacks as static events. The instance methods take the string messages the native side
/// sends and raise the matching event.
/// </summary>
public class IronSourceEvents : MonoBehaviour
{
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;

    public void onRewardedVideoAvailabilityChanged(string stringAvailable)
    {
        onRewardedVideoAvailabilityChangedEvent?.Invoke(string.Equals(stringAvailable, "true", StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>description is JSON with error_code and error_description.</summary>
    public void onRewardedVideoAdShowFailed(string description)
    {
        var json = Parse(description);
        onRewardedVideoAdShowFailedEvent?.Invoke(new IronSourceError(
            (int?)json["error_code"] ?? -1, (string)json["error_description"] ?? description ?? ""));
    }

    public void onRewardedVideoAdOpened(string empty) => onRewardedVideoAdOpenedEvent?.Invoke();
    public void onRewardedVideoAdStarted(string empty) => onRewardedVideoAdStartedEvent?.Invoke();
    public void onRewardedVideoAdEnded(string empty) => onRewardedVideoAdEndedEvent?.Invoke();
    public void onRewardedVideoAdClosed(string empty) => onRewardedVideoAdClosedEvent?.Invoke();

    /// <summary>description is JSON with placement_name, reward_name and reward_amount.</summary>
    public void onRewardedVideoAdRewarded(string description)
    {
        var json = Parse(description);
        onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement(
            (string)json["placement_name"] ?? "", (string)json["reward_name"] ?? "", (int?)json["reward_amount"] ?? 0));
    }

    internal static void RaiseAvailability(bool available) => onRewardedVideoAvailabilityChangedEvent?.Invoke(available);
    internal static void RaiseShowFailed(IronSourceError error) => onRewardedVideoAdShowFailedEvent?.Invoke(error);
    internal static void RaiseOpened() => onRewardedVideoAdOpenedEvent?.Invoke();
    internal static void RaiseStarted() => onRewardedVideoAdStartedEvent?.Invoke();
    internal static void RaiseEnded() => onRewardedVideoAdEndedEvent?.Invoke();
    internal static void RaiseRewarded(IronSourcePlacement placement) => onRewardedVideoAdRewardedEvent?.Invoke(placement);
    internal static void RaiseClosed() => onRewardedVideoAdClosedEvent?.Invoke();

    private static JObject Parse(string text)
    {
        try
        {
            return string.IsNullOrEmpty(text) ? new JObject() : JObject.Parse(text);
        }
        catch (Newtonsoft.Json.JsonReaderException)
        {
            return new JObject();
        }
    }
}

public class IronSource
{
    public const string DefaultRewardName = "Reward";
    public const int DefaultRewardAmount = 1;

    private static IronSource _agent;

    public static IronSource Agent => _agent ?? (_agent = new IronSource());

    private Runner _runner;

    public string AppKey { get; private set; }
    public string UserId { get; private set; }
    public bool TracksNetworkState { get; private set; }
    public bool IsPaused { get; private set; }
    public bool IsInitialized { get; private set; }
    public bool IsShowing { get; private set; }

    /// <summary>
    /// Always "" in this stub, while the real ironSource SDK returns the device's advertising
    /// identifier where the platform provides one.
    /// </summary>
    public string getAdvertiserId() => "";

    public void setUserId(string userId) => UserId = userId;

    public void shouldTrackNetworkState(bool track) => TracksNetworkState = track;

    /// <summary>Starts the SDK; availability (true) is reported on the next frame.</summary>
    public void init(string appKey)
    {
        AppKey = appKey;
        IsInitialized = true;
        // Unlike the real SDK, which loads ads from its networks, init here reports a rewarded
        // video as available one frame later.
        Run(Sequence(IronSourceEvents.RaiseAvailability, true));
    }

    public void onApplicationPause(bool isPaused) => IsPaused = isPaused;

    public bool isRewardedVideoAvailable() => IsInitialized && !IsShowing;

    public void showRewardedVideo(string placementName)
    {
        if (!isRewardedVideoAvailable())
        {
            Run(Sequence(IronSourceEvents.RaiseShowFailed, new IronSourceError(509, "No ads to show")));
            return;
        }

        IsShowing = true;
        Run(PlayRewardedVideo(placementName));
    }

    private IEnumerator PlayRewardedVideo(string placementName)
    {
        yield return null;
        IronSourceEvents.RaiseOpened();
        yield return null;
        IronSourceEvents.RaiseStarted();
        yield return null;
        IronSourceEvents.RaiseEnded();
        yield return null;
        // The reward name and amount are fixed here; the real SDK takes them from the reward
        // configured for the placement.
        IronSourceEvents.RaiseRewarded(new IronSourcePlacement(placementName, DefaultRewardName, DefaultRewardAmount));
        yield return null;
        IsShowing = false;
        IronSourceEvents.RaiseClosed();
    }

    private static IEnumerator Sequence<T>(Action<T> raise, T value)
    {
        yield return null;
        raise(value);
    }

    private void Run(IEnumerator routine)
    {
        if (_runner == null)
        {
            var go = new GameObject("IronSourceAgent");
            UnityEngine.Object.DontDestroyOnLoad(go);
            _runner = go.AddComponent<Runner>();
        }

        _runner.StartCoroutine(routine);
    }

    private sealed class Runner : MonoBehaviour
    {
    }
}
