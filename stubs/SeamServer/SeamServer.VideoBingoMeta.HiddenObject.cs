// Stand-in for the Seam video bingo backend's hidden object meta game: levels (nodes) unlocked by collectables, their hidden objects found and the level's award paid on completion.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        /// <summary>Makes node index the current level (locked until its collectables are spent), the earlier ones completed.</summary>
        private static void StartHiddenObjectNode(JObject state, JObject engine, int index)
        {
            var nodes = (JArray)engine["nodes"];
            state["currentLevel"] = nodes[index].DeepClone();
            state["status"] = new JObject(nodes.Select((n, i) => new JProperty((string)n["id"], i < index ? "completed" : "locked")));
            state["objectUnhide"] = new JArray();
            state["isComplete"] = false;
        }

        /// <summary>
        /// GET: a locked current level is unlocked when the player holds its collectiblesRequired (spent).
        /// POST: objectUnhide (objects of the unlocked level) are found, clientData kept; isComplete with every object
        /// found pays the level's award and its objects' awards and makes the next level current (after the last, the meta game is complete).
        /// </summary>
        private JObject PlayHiddenObject(User user, BingoPlayer player, JObject engine, JObject request)
        {
            JObject state = player.MiniGame;
            var level = (JObject)state["currentLevel"];
            string id = (string)level["id"];
            var objects = (JArray)level["hiddenObjects"];
            long won = 0;
            if (request == null)
            {
                SpendToUnlock(player, (JObject)state["status"], level, "locked", "unlocked");
            }
            else
            {
                var found = (JArray)state["objectUnhide"];
                foreach (int obj in request["objectUnhide"]?.Select(o => (int)o["id"]) ?? Enumerable.Empty<int>())
                {
                    if ((string)state["status"][id] is not ("unlocked" or "inprogress") || objects.All(o => (int)o["id"] != obj))
                        throw new SeamFault(400, ErrorCodes.BadRequest, $"Object {obj} is not hidden in an unlocked level");
                    if (found.All(o => (int)o["id"] != obj)) found.Add(new JObject { ["id"] = obj });
                    state["status"][id] = "inprogress";
                }
                if (request["clientData"] is JObject clientData) state["clientData"] = clientData.DeepClone();
                if ((bool?)request["isComplete"] == true)
                {
                    if (objects.Count != found.Count)
                        throw new SeamFault(400, ErrorCodes.BadRequest, "The level still has hidden objects");
                    won = ((long?)level["award"] ?? 0) + objects.Sum(o => (long?)o["award"] ?? 0);
                    var nodes = (JArray)engine["nodes"];
                    int index = nodes.IndexOf(nodes.First(n => (string)n["id"] == id));
                    if (index + 1 < nodes.Count) StartHiddenObjectNode(state, engine, index + 1);
                    else
                    {
                        state["status"][id] = "completed";
                        state["metaGameCompletionTriggered"] = true;
                    }
                }
            }
            return ThemeResult(user, player, won, new JObject { ["status"] = state["status"].DeepClone(), ["clientData"] = state["clientData"]?.DeepClone() });
        }
    }
}
