// Stand-in for the Seam slots backend's side of the slot games (issue 6): their entries in the supported games list and the lobby's machine configurations, from the slotgames*-data.json files.
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        /// <summary>Lists each game of the slotgames*-data.json files among the supported games and as a slot machine of the lobby (sublobby "slots").</summary>
        partial void RegisterSlotGameRoutes()
        {
            foreach (var route in _routes.Where(r => string.Join("/", r.Segments) == "slots/v1/games/{gameId}/init"))
            {
                var plain = route.Handler;
                route.Handler = c => AddInitData(c, plain(c));
            }
            if (!_settings.StoreCategories.TryGetValue("casino.machines", out JArray machines))
                _settings.StoreCategories["casino.machines"] = machines = new JArray();
            int order = machines.Count;
            foreach (string path in SlotGamesDataFiles())
            foreach (var entry in (JObject)JObject.Parse(File.ReadAllText(path))["games"])
            {
                var game = (JObject)entry.Value;
                if (!_settings.Games.Any(g => (string)g["gameId"] == entry.Key))
                    _settings.Games.Add(new JObject { ["gameId"] = entry.Key, ["defaultCoinValue"] = 1, ["defaultBaseBet"] = game["baseBet"] });
                if (machines.Any(m => (string)m["attributeSet"]?["attributes"]?["gameId"] == entry.Key)) continue;
                machines.Add(new JObject
                {
                    ["_id"] = "machine_" + entry.Key, ["type"] = "SIMPLE", ["name"] = game["name"], ["enabled"] = true,
                    ["storeIds"] = new JArray(), ["prices"] = new JArray(),
                    ["attributeSet"] = new JObject
                    {
                        ["_id"] = "GameMachineAttributes",
                        ["attributes"] = new JObject
                        {
                            ["gameId"] = entry.Key, ["name"] = game["name"], ["type"] = "slots", ["sortOrder"] = ++order, ["isNew"] = false,
                            ["progressionId"] = "global-fdp", ["expContribution"] = "{\"spin\": 400}"
                        }
                    }
                });
            }
        }

        /// <summary>A game's "init" data (its own init parsers' keys, e.g. Buffalo's presentationData) joins the framework's init data.</summary>
        private Reply AddInitData(Call c, Reply reply)
        {
            if (_slotGames.TryGetValue(c.PathParams["gameId"], out SlotGame game) && game.Data["init"] is JObject init)
                ((JObject)((JObject)reply.Body)["data"]).Merge(init.DeepClone());
            return reply;
        }
    }
}
