/*
 * Declares the callbacks a messaging layer calls out to: custom and install button actions, the
 * show, showing and dismiss stages of a message format, and triggered-message handling. It also
 * holds enums for action type and orientation.
 */
namespace SwrveUnity.Messaging
{
    public interface ISwrveCustomButtonListener
    {
        void OnAction (string customAction);
    }

    public interface ISwrveInstallButtonListener
    {
        /// <summary>
        /// Unlike the custom button listener, the install listener returns a bool from OnAction.
        /// </summary>
        bool OnAction (string appStoreUrl);
    }

    public interface ISwrveMessageListener
    {
        void OnShow (SwrveMessageFormat format);

        void OnShowing(SwrveMessageFormat format);

        void OnDismiss (SwrveMessageFormat format);
    }

    public interface ISwrveTriggeredMessageListener
    {
        void OnMessageTriggered(SwrveMessage message);

        void DismissCurrentMessage();
    }

    /// <summary>
    /// Swrve action types
    /// </summary>
    public enum SwrveActionType
    {
        Install,
        Dismiss,
        Custom
    }

    /// <summary>
    /// Swrve orientations
    /// </summary>
    public enum SwrveOrientation
    {
        Portrait,
        Landscape,
        Both
    }
}
