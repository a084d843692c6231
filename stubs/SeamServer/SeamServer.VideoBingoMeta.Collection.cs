// Stand-in for the Seam video bingo backend's collection (tile puzzle) meta game: puzzles bought with collectables in order, the player's tile placement kept, a solved puzzle's award paid.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        /// <summary>The first puzzle is the one to buy (UNLOCKED), the others LOCKED.</summary>
        private static void StartCollection(JObject state, JObject engine)
        {
            state["status"] = new JObject(engine["tileNodes"].Select((n, i) => new JProperty((string)n["id"], i == 0 ? "UNLOCKED" : "LOCKED")));
            state["tilePositions"] = new JArray();
            state["isComplete"] = false;
        }

        /// <summary>
        /// GET: the UNLOCKED puzzle is bought (INPROGRESS) when the player holds its collectiblesRequired (spent).
        /// POST: tilePositions of the puzzle in progress are kept; isComplete pays its tokenAward and unlocks the next
        /// puzzle (after the last, the meta game is complete).
        /// </summary>
        private JObject PlayCollection(User user, BingoPlayer player, JObject engine, JObject request)
        {
            JObject state = player.MiniGame;
            var status = (JObject)state["status"];
            var nodes = (JArray)engine["tileNodes"];
            JObject current = nodes.OfType<JObject>().FirstOrDefault(n => (string)status[(string)n["id"]] is "UNLOCKED" or "INPROGRESS");
            string id = (string)current?["id"];
            long won = 0;
            if (request == null)
            {
                if (current != null) SpendToUnlock(player, status, current, "UNLOCKED", "INPROGRESS");
            }
            else
            {
                bool inProgress = current != null && (string)status[id] == "INPROGRESS";
                if (request["tilePositions"] is JArray { Count: > 0 } tiles)
                {
                    if (!inProgress) throw new SeamFault(400, ErrorCodes.BadRequest, "No puzzle is in progress");
                    state["tilePositions"] = tiles.DeepClone();
                }
                if ((bool?)request["isComplete"] == true)
                {
                    if (!inProgress) throw new SeamFault(400, ErrorCodes.BadRequest, "No puzzle is in progress");
                    won = (long?)current["tokenAward"] ?? 0;
                    status[id] = "COMPLETED";
                    state["tilePositions"] = new JArray();
                    int index = nodes.IndexOf(current);
                    if (index + 1 < nodes.Count) status[(string)nodes[index + 1]["id"]] = "UNLOCKED";
                    else state["metaGameCompletionTriggered"] = true;
                }
            }
            return ThemeResult(user, player, won, new JObject { ["levelStatus"] = status.DeepClone(), ["tilePositions"] = state["tilePositions"].DeepClone() });
        }
    }
}
