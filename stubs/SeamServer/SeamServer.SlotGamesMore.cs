// Stand-in for the Seam slots backend's side of the second group of issue 6 games: the features their spin results carry (wheels, offered prizes), drawn with the game's seeded random from slotgames-more-data.json, and the claim of an offered prize.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        /// <summary>
        /// For each feature of the game's data ("features": kind, trigger symbol and count, wheel values as bet multiples) whose
        /// trigger symbol shows at least count times on the first result's grid, draws its outcome and writes it into that
        /// result's gameSpecificKeyValues under the key the game's model reads; its payout is added to the session's win.
        /// </summary>
        partial void RegisterMoreSlotGameRoutes()
        {
            Map("POST", "/slots/v1/games/{gameId}/claim", ClaimPrize);
            SpinFeatures.Add((gameId, game, reply, random) =>
            {
                if (!(game["features"] is JArray features)) return;
                var data = (JObject)reply["data"];
                var first = (JObject)data["results"][0];
                var values = (JObject)first["gameSpecificKeyValues"];
                long coinValue = (long)data["coinValue"];
                foreach (JObject feature in features)
                {
                    string symbol = (string)feature["symbol"];
                    int shown = first["reelGridState"].Sum(reel => reel.Count(s => (string)s == symbol));
                    if (shown < (int)feature["count"])
                    {
                        if (feature["noneKey"] != null) values[(string)feature["noneKey"]] = null; // the model reads a null as no feature this spin
                        continue;
                    }
                    long[] wheel = feature["wheel"]?.Select(v => (long)v).ToArray();
                    long won = 0;
                    switch ((string)feature["kind"])
                    {
                        case "moneyWheel": // Wof3d: one money wheel spin
                        {
                            int index = random.Next(wheel.Length);
                            won = wheel[index] * coinValue;
                            values["moneyWheel"] = new JObject { ["result"] = new JObject { ["index"] = index, ["prize"] = won }, ["payout"] = won };
                            break;
                        }
                        case "prizeWheel": // WofClassic: a drawn number of prize wheel spins and their total
                        {
                            int spins = random.Next((int)feature["spins"][0], (int)feature["spins"][1] + 1);
                            var prizes = new JArray();
                            for (int i = 0; i < spins; i++)
                            {
                                int index = random.Next(wheel.Length);
                                prizes.Add(new JObject { ["id"] = index, ["prize"] = wheel[index] * coinValue });
                                won += wheel[index] * coinValue;
                            }
                            values["prizes"] = prizes;
                            values["totalWin"] = won;
                            break;
                        }
                        case "wheelTrigger": // Wof10x: one prize wheel spin; its wheel counts positions from 1
                        {
                            int index = random.Next(1, wheel.Length);
                            won = wheel[index] * coinValue;
                            values["wheelTrigger"] = new JObject { ["wheelPrizeIndex"] = index, ["wheelPrizeWin"] = won };
                            break;
                        }
                        case "doubleSpin": // WofVegas: the prize wheel and the multiplier wheel turn together; their product is paid
                        {
                            long[] multipliers = feature["multipliers"].Select(v => (long)v).ToArray();
                            int prizeIndex = random.Next(wheel.Length), multiplierIndex = random.Next(multipliers.Length);
                            long prize = wheel[prizeIndex] * coinValue;
                            won = prize * multipliers[multiplierIndex];
                            values["DOUBLE_SPIN"] = new JObject
                            {
                                ["prizeIndex"] = prizeIndex, ["prizeValue"] = prize,
                                ["multiplierIndex"] = multiplierIndex, ["multiplierValue"] = multipliers[multiplierIndex], ["payout"] = won
                            };
                            break;
                        }
                        case "prizeChoice": // RocknReel: a coin prize (drawn from the wheel) or free spins, one of which the player claims
                        {
                            won = 0; // paid when claimed
                            values["options"] = new JObject
                            {
                                ["coinPrize"] = OfferPrize(gameId, "coins", wheel[random.Next(wheel.Length)] * coinValue),
                                ["freespinPrize"] = OfferPrize(gameId, "freespins", (long)feature["spins"])
                            };
                            break;
                        }
                        default:
                            throw new InvalidOperationException($"Unknown feature kind '{feature["kind"]}' of game '{gameId}'");
                    }
                    data["gameSessionWin"] = (long)data["gameSessionWin"] + won;
                }
            });
        }

        /// <summary>Prizes offered by spins and not yet claimed: claim hash -> (game id, prize id, offer).</summary>
        private readonly System.Collections.Generic.Dictionary<string, (string GameId, string Id, long Offer)> _offeredPrizes = new System.Collections.Generic.Dictionary<string, (string, string, long)>();

        private JObject OfferPrize(string gameId, string id, long offer)
        {
            string hash = Guid.NewGuid().ToString("N");
            _offeredPrizes[hash] = (gameId, id, offer);
            return new JObject { ["id"] = id, ["offer"] = offer, ["hash"] = hash };
        }

        /// <summary>Claims an offered prize by its hash, once: a coin prize is credited to the token balance; answers the balance.</summary>
        private Reply ClaimPrize(Call c)
        {
            User user = RequireUser(c);
            string hash = (string)c.Json()["claimHash"];
            if (hash == null || !_offeredPrizes.TryGetValue(hash, out var prize) || prize.GameId != c.PathParams["gameId"])
                throw new SeamFault(400, ErrorCodes.BadRequest, "No such prize to claim");
            _offeredPrizes.Remove(hash);
            Balance balance = BalanceOf(user, "token");
            if (prize.Id == "coins")
            {
                balance.Value += prize.Offer;
                balance.Version++;
                balance.Updated = DateTime.UtcNow;
            }
            return new Reply(200, new JObject { ["tokenBalance"] = balance.Value });
        }
    }
}
