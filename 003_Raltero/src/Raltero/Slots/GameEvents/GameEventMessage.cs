/*
 * Signal payload holding a read-only string ID that names a game event.
 */
namespace Raltero.Slots.GameEvents
{
    public class GameEventMessage
    {
        private string id;
        public string ID { get { return id; } }

        public GameEventMessage(string id)
        {
            this.id = id;
        }
    }
}
