/*
 * Empty marker class; only its type carries meaning.
 */
namespace Raltero.Modules.Analytics
{
    public class LobbyScreenShowSignal {}
}
