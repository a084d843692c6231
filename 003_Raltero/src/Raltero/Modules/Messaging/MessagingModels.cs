/*
 * Declares in-app messaging result codes, trigger execution modes and a service that sets up per
 * user, aborts or invalidates, and triggers in-app events by name through four overloads.
 */
using System;
using System.Collections.Generic;

namespace Raltero.Modules.Messaging
{
    /// <summary>
    /// NotInitialised is first, so it is what default(InAppCompleteStatus) gives.
    /// </summary>
    public enum InAppCompleteStatus
    {
        NotInitialised,
        Success,
        NoActiveCampaigns,
        FeatureDisabled,
        EventExecutionProhibited,
        ProhibitedLocation,
        RuntimeError
    }

    public enum TriggerEventExecution
    {
        Always,
        TriggerXTimes,
        SkipXTimes
    }

    public interface IMessagingService
    {
        event Action SetupCompleted;
        event Action DelayedCampaignsCompleted;
        event Action SetupTimeOut;
        event Action SessionInvalidated;

        void Setup(string userID);
        void AbortSetup();
        void InvalidateSession();
        void TriggerInappEvent(string eventName);
        void TriggerInappEvent(string eventName, Dictionary<string, string> payload);
        bool IsIamActive { get; }
        bool IsPushActive { get; }
        /// <summary>
        /// A name alone, or a name and payload, binds to the shorter overloads. A call that stops
        /// at immediate fits this overload and the next equally, so it does not compile. A fourth
        /// argument that is null or a string[] picks this overload; a TriggerEventExecution picks
        /// the next.
        /// </summary>
        void TriggerInappEvent(string eventName, Dictionary<string, string> payload = null, bool immediate = false, string[] locations = null, TriggerEventExecution execution = TriggerEventExecution.Always, int executionValue = 0, Action<InAppCompleteStatus> onComplete = null);
        void TriggerInappEvent(string eventName, Dictionary<string, string> payload = null, bool immediate = false, TriggerEventExecution execution = TriggerEventExecution.Always, int executionValue = 0, Action<InAppCompleteStatus> onComplete = null);
    }
}
