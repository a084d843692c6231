/*
 * Declares a game exit message with a custom message setter and a settable custom exit screen
 * name.
 */
namespace Raltero.Modules.Games.Messaging
{
    public interface IInGameMessage
    {
        string GetExitMessage();

        void SetCustomExitMessage(string exitMessage);

        string CustomGameExitScreen { get; set; }
    }
}
