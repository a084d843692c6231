// Stand-in for the Seam slots backend's side of the wheel and offered-prize games (Wheel 3D, Wheel Classic, Wheel 10x, Wheel Vegas, Rock n Reel, Deal or No Deal): the features their spin results carry (wheels, envelopes, pointers, offered prizes), drawn with the game's seeded random from slotgames-more-data.json, the claim of an offered prize (RocknReel's choice, DoND's deal), and the High5 games' init (symbols, numeric reel strips) and spin records (tumbles).
using System;
using System.Collections.Generic;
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
            foreach (var route in _routes.Where(r => string.Join("/", r.Segments) == "slots/v1/games/{gameId}/init"))
            {
                var plain = route.Handler;
                route.Handler = c => High5InitData(c, plain(c));
            }
            SpinFeatures.Add(AddHigh5SpinRecords);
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
                        case "envelope": // Wof3d: a credit envelope, paying a drawn multiple of the total bet, or by the data's chance a wild one:
                        {                // its reels turn wild on the first result, whose lines are paid again with those wilds
                            var wild = feature["wild"];
                            if (wild != null && random.NextDouble() < (double)wild["chance"])
                            {
                                won = PayEnvelopeWilds(_slotGames[gameId], first, wild["reels"].Select(r => (int)r).ToArray(), (string)wild["symbol"], coinValue);
                                foreach (var result in data["results"].Skip(1).Where(r => r["gameSpecificKeyValues"]?["runningTotalWin"] != null))
                                    result["gameSpecificKeyValues"]["runningTotalWin"] = (long)result["gameSpecificKeyValues"]["runningTotalWin"] + won;
                                values["envelope"] = new JObject { ["result"] = new JObject { ["multiplier"] = 0, ["wildBonus"] = true }, ["payout"] = 0 };
                                break;
                            }
                            long multiplier = wheel[random.Next(wheel.Length)];
                            won = multiplier * coinValue * (long)data["baseBet"];
                            values["envelope"] = new JObject { ["result"] = new JObject { ["multiplier"] = multiplier, ["wildBonus"] = false }, ["payout"] = won };
                            break;
                        }
                        case "multiPointer": // WofVegas: 2 to 5 pointers at a drawn index pay that many wheel values, from the index back
                        {
                            int count = random.Next(2, 6), index = random.Next(wheel.Length);
                            won = Enumerable.Range(0, count).Sum(i => wheel[(index - i + wheel.Length) % wheel.Length]) * coinValue;
                            values["MULTI_POINTER"] = new JObject { ["count"] = count, ["index"] = index, ["payout"] = won };
                            break;
                        }
                        case "prizeChoice": // RocknReel: a coin prize (drawn from the wheel) or free spins, one of which the player claims
                        {
                            won = 0; // paid when claimed
                            string offered = Guid.NewGuid().ToString("N");
                            values["options"] = new JObject
                            {
                                ["coinPrize"] = OfferPrize(gameId, "coins", wheel[random.Next(wheel.Length)] * coinValue, offered),
                                ["freespinPrize"] = OfferPrize(gameId, "freespins", (long)feature["spins"], offered)
                            };
                            break;
                        }
                        case "dond": // DoND: the cases hold the wheel's multiples of the coin value, shuffled, the first the player's; each phase opens its
                        {            // count of the others, the banker offering 3/4 of the unopened cases' mean, the last phase the player's own case
                            var cases = wheel.OrderBy(_ => random.Next()).Select(m => m * coinValue).ToList();
                            var phases = new JArray();
                            string round = Guid.NewGuid().ToString("N");
                            int opened = 1, last = feature["phases"].Count();
                            foreach (int count in feature["phases"])
                            {
                                var open = cases.Skip(opened).Take(count).ToList();
                                opened += count;
                                long offer = phases.Count + 1 == last ? cases[0]
                                    : Math.Max(1, (long)Math.Round(cases.Skip(opened).Append(cases[0]).Average() * 0.75 / coinValue)) * coinValue;
                                phases.Add(new JObject
                                {
                                    ["offer"] = offer, ["openCases"] = new JArray(open), ["phaseId"] = "phase" + (phases.Count + 1), ["phaseNumber"] = phases.Count + 1,
                                    ["hash"] = OfferPrize(gameId, "coins", offer, round)["hash"] // the offer taken is claimed, paid then
                                });
                            }
                            values["dondGame"] = new JObject { ["myCase"] = cases[0], ["phases"] = phases };
                            break;
                        }
                        default:
                            throw new InvalidOperationException($"Unknown feature kind '{feature["kind"]}' of game '{gameId}'");
                    }
                    data["gameSessionWin"] = (long)data["gameSessionWin"] + won;
                    if ((string)feature["kind"] == "doubleSpin" || (string)feature["kind"] == "multiPointer") // WofVegas: the result's win holds its wheels' payouts too, which the game takes out to show its lines' win
                        first["winData"]["winAmount"] = (long)first["winData"]["winAmount"] + won;
                }
            });
        }

        /// <summary>
        /// Turns every cell of the given reels of a result into the wild symbol and pays the result's paylines again, the wild standing in
        /// for the line's first other symbol; the result's win data becomes the new lines' and the win's growth is returned.
        /// </summary>
        private static long PayEnvelopeWilds(SlotGame game, JObject result, int[] reels, string symbol, long coinValue)
        {
            var grid = result["reelGridState"].Select(reel => reel.Select(s => (string)s).ToArray()).ToArray();
            foreach (int reel in reels) grid[reel] = grid[reel].Select(_ => symbol).ToArray();
            var wins = PayLines(game, grid, (reel, s) => s == symbol);
            long won = wins.Sum(w => w.Pay * coinValue), before = (long)result["winData"]["winAmount"];
            result["reelGridState"] = new JArray(grid.Select(reel => new JArray(reel)));
            result["winData"] = new JObject { ["winAmount"] = won, ["winPatterns"] = new JArray(wins.Select(w => w.Pattern(coinValue))) };
            return won - before;
        }

        /// <summary>Prizes offered by spins and not yet claimed: claim hash -> (game id, prize id, offer, the offer's round: one prize of a round is claimed).</summary>
        private readonly System.Collections.Generic.Dictionary<string, (string GameId, string Id, long Offer, string Round)> _offeredPrizes = new System.Collections.Generic.Dictionary<string, (string, string, long, string)>();

        private JObject OfferPrize(string gameId, string id, long offer, string round)
        {
            string hash = Guid.NewGuid().ToString("N");
            _offeredPrizes[hash] = (gameId, id, offer, round);
            return new JObject { ["id"] = id, ["offer"] = offer, ["hash"] = hash };
        }

        /// <summary>Claims an offered prize by its hash, once, voiding the other prizes of its round: a coin prize is credited to the token balance; answers the balance.</summary>
        private Reply ClaimPrize(Call c)
        {
            User user = RequireUser(c);
            string hash = (string)c.Json()["claimHash"];
            if (hash == null || !_offeredPrizes.TryGetValue(hash, out var prize) || prize.GameId != c.PathParams["gameId"])
                throw new SeamFault(400, ErrorCodes.BadRequest, "No such prize to claim");
            foreach (string other in _offeredPrizes.Where(p => p.Value.Round == prize.Round).Select(p => p.Key).ToList()) _offeredPrizes.Remove(other);
            Balance balance = BalanceOf(user, "token");
            if (prize.Id == "coins")
            {
                balance.Value += prize.Offer;
                balance.Version++;
                balance.Updated = DateTime.UtcNow;
            }
            return new Reply(200, new JObject { ["tokenBalance"] = balance.Value });
        }

        /// <summary>A High5 game (its data lists "symbols"; a symbol's id and basic type are its index there) answers init with the symbols and numeric reel strips its init parser reads.</summary>
        private Reply High5InitData(Call c, Reply reply)
        {
            if (!_slotGames.TryGetValue(c.PathParams["gameId"], out SlotGame game) || !(game.Data["symbols"] is JArray symbols)) return reply;
            var names = symbols.Select(s => (string)s).ToList();
            var data = (JObject)((JObject)reply.Body)["data"];
            data["responseId"] = ++_high5ResponseId;
            data["success"] = true;
            data["errorCode"] = 0;
            data["symbols"] = new JArray(names.Select((name, id) => new JObject { ["id"] = id, ["basicType"] = id, ["name"] = name }));
            data["reelStrips"] = new JArray(game.Strips.Select(strip => new JArray(strip.Select(s => names.IndexOf(s)))));
            return reply;
        }

        private int _high5ResponseId;

        /// <summary>
        /// A High5 game's spin answers spin records: one per drawn result, paying its paylines as outcomes; with "tumbling" in the data a
        /// record that wins tumbles: its winning cells go, the cells above drop, the top of a newly drawn window falls in, and the next
        /// record (new stops) pays that grid, until one wins nothing. The tumbles' wins join the session's win; a spin triggering free spins
        /// is marked so on its last record, where its tumbles end.
        /// </summary>
        private void AddHigh5SpinRecords(string gameId, JObject gameData, JObject reply, Random random)
        {
            if (!(gameData["symbols"] is JArray symbols)) return;
            var names = symbols.Select(s => (string)s).ToList();
            SlotGame game = _slotGames[gameId];
            var data = (JObject)reply["data"];
            long coinValue = (long)data["coinValue"], tumbleWins = 0, sessionWin = 0;
            var records = new JArray();
            foreach (JObject result in data["results"])
            {
                bool bonus = (string)result["gameState"] == "FREESPINS", triggered = !bonus && (string)result["nextGameState"] == "FREESPINS";
                int[] stops = result["stopPositions"].Select(s => (int)s).ToArray();
                string[][] grid = result["reelGridState"].Select(reel => reel.Select(s => (string)s).ToArray()).ToArray();
                for (bool first = true; ; first = false)
                {
                    var outcomes = new JArray();
                    var won = new HashSet<(int Reel, int Row)>();
                    long credits = 0;
                    foreach (var win in PayLines(game, grid))
                    {
                        credits += win.Pay * coinValue;
                        for (int reel = 0; reel < win.Count; reel++) won.Add((reel, win.Rows[reel]));
                        outcomes.Add(new JObject
                        {
                            ["type"] = "PaylineOutcome", ["winningType"] = names.IndexOf(win.Symbol), ["ofAKindCount"] = win.Count,
                            ["paylineIndex"] = win.Line, ["creditsValue"] = win.Pay * coinValue
                        });
                    }
                    bool tumbles = (bool?)gameData["tumbling"] == true && won.Count > 0;
                    records.Add(new JObject
                    {
                        ["stops"] = new JArray(stops), ["replacement"] = new JArray(), ["outcomes"] = outcomes, ["creditsWon"] = credits,
                        ["bonus"] = bonus, ["bonusTriggered"] = !tumbles && triggered, ["spinsWon"] = !tumbles && triggered ? result["gameSpecificKeyValues"]["freespins"] : 0,
                        ["tumblingOccurs"] = tumbles
                    });
                    sessionWin += credits;
                    if (!first) tumbleWins += credits;
                    if (!tumbles) break;
                    stops = game.Strips.Select(strip => random.Next(strip.Length)).ToArray();
                    grid = grid.Select((reel, x) =>
                    {
                        int gone = reel.Where((_, y) => won.Contains((x, y))).Count();
                        return Enumerable.Range(0, gone).Select(y => game.Strips[x][(stops[x] + y) % game.Strips[x].Length])
                            .Concat(reel.Where((_, y) => !won.Contains((x, y)))).ToArray();
                    }).ToArray();
                }
            }
            data["gameSessionWin"] = (long)data["gameSessionWin"] + tumbleWins;
            data["responseId"] = ++_high5ResponseId;
            data["success"] = true;
            data["errorCode"] = 0;
            data["spinRecords"] = records;
            data["totalCreditsWon"] = sessionWin;
            data["totalSpinsWon"] = records.Sum(r => (int)r["spinsWon"]);
        }
    }
}
