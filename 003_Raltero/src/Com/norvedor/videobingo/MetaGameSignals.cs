/*
 * Payload-free signals to refresh metagame and general session state, and to report that game
 * relation data has arrived.
 */
using com.norvedor.videobingo;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class UpdateMetaGameSessionState : Signal
    {

    }

    public class UpdateSessionState :Signal
    {

    }

    public class OnGameRelationReceivedSignal : Signal
    {

    }
}
