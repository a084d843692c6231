// Stand-in for the Seam game backend (route handlers and in-memory state): users, sessions, balances, legal opt-ins, devices, bonus timers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        /// <summary>A player known to the server.</summary>
        public sealed class User
        {
            public string Id;
            public JObject Profile = new JObject();
            public DateTime Created;
            public List<string> SilentIds = new List<string>();
            public List<string> SeedIds = new List<string>();
            public Dictionary<string, Balance> Balances = new Dictionary<string, Balance>();
            /// <summary>Simple bonus type -> when it can next be collected.</summary>
            public Dictionary<string, DateTime> BonusNextTimes = new Dictionary<string, DateTime>();
            /// <summary>Progression id -> points gathered so far.</summary>
            public Dictionary<string, long> ProgressionTotals = new Dictionary<string, long>();
            /// <summary>Owned items, in the store's inventory item shape.</summary>
            public JArray Inventory = new JArray();
        }

        public sealed class Balance
        {
            public string Id;
            public long Value;
            public long Version;
            public DateTime Created;
            public DateTime Updated;
        }

        private sealed class Device
        {
            public JToken Info;
            public string UserId;
        }

        private readonly Dictionary<string, User> _users = new Dictionary<string, User>();
        private readonly Dictionary<string, User> _sessions = new Dictionary<string, User>();
        private readonly Dictionary<string, Device> _devices = new Dictionary<string, Device>();
        /// <summary>Legal user id (a user id, or a device id before login) -> opt-in/out records, oldest first.</summary>
        private readonly Dictionary<string, List<JObject>> _opts = new Dictionary<string, List<JObject>>();
        private readonly List<JObject> _analyticsEvents = new List<JObject>();

        // ---- what tests read ----

        /// <summary>Analytics events received by POST /analytics/v1/event/postEvent, in arrival order (copies).</summary>
        public IReadOnlyList<JObject> AnalyticsEvents
        {
            get { lock (_lock) return _analyticsEvents.Select(e => (JObject)e.DeepClone()).ToList(); }
        }

        /// <summary>Ids of the users the server knows, in creation order.</summary>
        public IReadOnlyList<string> UserIds
        {
            get { lock (_lock) return _users.Values.OrderBy(u => u.Created).Select(u => u.Id).ToList(); }
        }

        /// <summary>A user's balance of one type (0 for a type the user never had); throws for an unknown user.</summary>
        public long GetBalance(string userId, string balanceType)
        {
            lock (_lock)
            {
                if (!_users.TryGetValue(userId, out User user)) throw new KeyNotFoundException("Unknown user " + userId);
                return user.Balances.TryGetValue(balanceType, out Balance balance) ? balance.Value : 0;
            }
        }

        // ---- route table ----

        private void RegisterRoutes()
        {
            // users
            Map("POST", "/users/authenticate", c => Authenticate(c.Json() as JObject));
            Map("POST", "/users/update/{uid}", UpdateProfile);
            Map("GET", "/users/balance/{id}/{type}", UserBalance);
            Map("POST", "/composite/v1/batch/execute", ExecuteBatch);

            // feature config
            Map("POST", "/featureconfig/v2/context", c => new Reply(200, FeatureValues(KeyList(c.Json()["keys"]))));
            Map("GET", "/featureconfig/v2/user", c => { RequireUser(c); return new Reply(200, FeatureValues(KeyList(c.Query.TryGetValue("keys", out string k) ? k : null))); });

            // devices
            Map("POST", "/devices/v1/register", RegisterDevice);
            Map("GET", "/devices/v1/link/{deviceId}", LinkDevice);

            // legal
            Map("GET", "/legal/v1/legaldocument/validateretrieve", LegalDocuments);
            Map("POST", "/legal/v1/opt", Opt);

            // games, store, progression, balance, bonus, promotions
            Map("GET", "/slots/v1/games", c => new Reply(200, _settings.Games));
            Map("GET", "/store/v1/inventory/search", InventorySearch);
            Map("GET", "/store/v1/category/{key}/products", CategoryProducts);
            Map("GET", "/progression/v1/progression/read/{id}", ReadProgression);
            Map("GET", "/progression/v1/user/me", MyProgression);
            Map("GET", "/balance/v1/balance/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}", ReadBalance);
            Map("POST", "/balance/v1/balance/adjustment/{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}", AdjustBalance);
            Map("GET", "/bonus/v1/simpleoption/{type}", SimpleBonusStatus);
            Map("GET", "/promotions/v1/promotions/current", c => { RequireUser(c); return new Reply(200, _settings.Promotions); });

            // analytics
            Map("POST", "/analytics/v1/event/postEvent", PostAnalyticsEvent);

            // the areas that other files of this folder answer
            RegisterBonusRoutes();
            RegisterStoreRoutes();
            RegisterSlotRoutes();
            RegisterVideoBingoRoutes();
            RegisterWinnersRushRoutes();
            RegisterAdsRoutes();
            RegisterLobbyRoutes();
            RegisterSlotGameRoutes();
            RegisterClassicRoutes();
            RegisterSlotFeatureRoutes();
            RegisterMoreSlotGameRoutes();
            RegisterSlotGames4Routes();
            RegisterVideoBingoMetaRoutes();
            RegisterSlotGames3Routes();
        }

        partial void RegisterBonusRoutes();
        partial void RegisterStoreRoutes();
        partial void RegisterSlotRoutes();
        partial void RegisterVideoBingoRoutes();
        partial void RegisterWinnersRushRoutes();
        partial void RegisterAdsRoutes();
        partial void RegisterLobbyRoutes();
        partial void RegisterSlotGameRoutes();
        partial void RegisterClassicRoutes();
        partial void RegisterSlotFeatureRoutes();
        partial void RegisterMoreSlotGameRoutes();
        partial void RegisterSlotGames4Routes();
        partial void RegisterVideoBingoMetaRoutes();
        partial void RegisterSlotGames3Routes();

        // ---- users ----

        /// <summary>
        /// Finds the user of the first credential that matches (session token, silent id, seed id, in
        /// the order sent). No match: a credential list with a silent id and no session creates a guest
        /// (201); otherwise 401 with code 200003. Every success opens a new session.
        /// </summary>
        private Reply Authenticate(JObject body, string deviceId = null)
        {
            var credentials = body?["credentials"] as JArray;
            if (credentials == null || credentials.Count == 0)
                throw new SeamFault(400, ErrorCodes.BadRequest, "credentials are required");

            User user = null;
            bool hasSession = false;
            string silentId = null, seedId = null;
            foreach (JObject credential in credentials.OfType<JObject>())
            {
                string type = (string)credential["type"];
                switch (type)
                {
                    case "session":
                        hasSession = true;
                        string token = (string)credential["sessionToken"];
                        string userId = (string)credential["userId"];
                        if (user == null && token != null && _sessions.TryGetValue(token, out User bySession)
                            && (string.IsNullOrEmpty(userId) || userId == bySession.Id))
                            user = bySession;
                        break;
                    case "silent":
                        silentId = (string)credential["silentId"];
                        if (user == null && !string.IsNullOrEmpty(silentId))
                            user = _users.Values.FirstOrDefault(u => u.SilentIds.Contains(silentId));
                        break;
                    case "seed":
                        seedId = (string)credential["seedId"];
                        if (user == null && !string.IsNullOrEmpty(seedId))
                            user = _users.Values.FirstOrDefault(u => u.SeedIds.Contains(seedId));
                        break;
                    default:
                        throw new SeamFault(400, ErrorCodes.BadRequest, $"Unsupported credential type '{type}'");
                }
            }

            bool created = false;
            if (user == null)
            {
                if (hasSession || string.IsNullOrEmpty(silentId))
                    throw new SeamFault(401, ErrorCodes.UserNotFound, "No user matches the given credentials");
                user = CreateGuest(silentId, seedId);
                created = true;
            }
            if (body["profile"] is JObject profile) user.Profile.Merge(profile);

            string sessionToken = NewId(32);
            _sessions[sessionToken] = user;
            if (!string.IsNullOrEmpty(deviceId)) DeviceOf(deviceId).UserId = user.Id;

            return new Reply(created ? 201 : 200, new JObject
            {
                ["_id"] = user.Id,
                ["sessionToken"] = sessionToken,
                ["profile"] = user.Profile.DeepClone()
            });
        }

        private User CreateGuest(string silentId, string seedId)
        {
            var now = DateTime.UtcNow;
            var user = new User { Id = NewId(24), Created = now };
            user.SilentIds.Add(silentId);
            if (!string.IsNullOrEmpty(seedId)) user.SeedIds.Add(seedId);
            user.Profile["hasFacebook"] = false;
            user.Profile["hasApple"] = false;
            user.Profile["earliestCreationDate"] = Iso(now);
            foreach (var start in _settings.StartingBalances)
                user.Balances[start.Key] = new Balance { Id = user.Id + "-" + start.Key, Value = start.Value, Version = 1, Created = now, Updated = now };
            foreach (var bonus in _settings.SimpleBonuses)
                user.BonusNextTimes[bonus.Key] = bonus.Value.ReadyAtStart ? now : now.AddMinutes(bonus.Value.IntervalMinutes);
            _users[user.Id] = user;
            return user;
        }

        private Reply UpdateProfile(Call c)
        {
            User user = RequireUser(c);
            if (c.PathParams["uid"] != user.Id)
                throw new SeamFault(403, ErrorCodes.Forbidden, "A session may only update its own user");
            if (c.Json()["profile"] is JObject profile) user.Profile.Merge(profile);
            return new Reply(200, new JObject { ["_id"] = user.Id, ["profile"] = user.Profile.DeepClone() });
        }

        private Reply UserBalance(Call c)
        {
            return new Reply(200, new JObject { ["balance"] = BalanceOf(FindUser(c.PathParams["id"]), c.PathParams["type"]).Value });
        }

        /// <summary>
        /// Runs a named command batch. "authenticateUser" (credentials, profile, keys, deviceId)
        /// answers the commands "authenticateCommand" and, when that succeeded, "getFeaturesCommand".
        /// </summary>
        private Reply ExecuteBatch(Call c)
        {
            var body = c.Json() as JObject;
            string name = (string)body?["name"];
            var parameters = body?["parameters"] as JObject ?? new JObject();
            if (name != "authenticateUser")
                throw new SeamFault(404, ErrorCodes.NotFound, $"Unknown command batch '{name}'");

            var commands = new JArray();
            Reply auth;
            try
            {
                auth = Authenticate(parameters, (string)parameters["deviceId"]);
            }
            catch (SeamFault fault)
            {
                auth = Error(fault.Status, fault.Code, fault.Message);
            }
            commands.Add(CommandResult("authenticateCommand", "users", auth));
            if (auth.Status == 200 || auth.Status == 201)
                commands.Add(CommandResult("getFeaturesCommand", "featureconfig", new Reply(200, FeatureValues(KeyList(parameters["keys"])))));
            return new Reply(200, new JObject { ["commands"] = commands });
        }

        private static JObject CommandResult(string alias, string service, Reply reply)
        {
            JToken body = JToken.FromObject(reply.Body);
            bool ok = reply.Status >= 200 && reply.Status < 300;
            var result = new JObject
            {
                ["alias"] = alias,
                ["status"] = reply.Status,
                ["ok"] = ok,
                ["service"] = service,
                ["data"] = body is JArray list ? list : new JArray(body)
            };
            if (!ok) result["errorMessage"] = (string)body["message"];
            return result;
        }

        // ---- feature config ----

        /// <summary>Keys as a JSON array, or a string holding one (single quotes allowed, e.g. "['a','b']").</summary>
        private static List<string> KeyList(JToken keys)
        {
            if (keys is JValue value && value.Type == JTokenType.String)
            {
                try { keys = JToken.Parse((string)value); }
                catch (JsonException) { throw new SeamFault(400, ErrorCodes.BadRequest, "keys is not a JSON list"); }
            }
            if (!(keys is JArray array))
                throw new SeamFault(400, ErrorCodes.BadRequest, "keys list is required");
            return array.Select(k => (string)k).ToList();
        }

        /// <summary>[{_id, key, value: {key: value}}] for the requested keys the server has a value for.</summary>
        private JArray FeatureValues(List<string> keys)
        {
            var result = new JArray();
            foreach (string key in keys.Distinct())
            {
                if (key == null || !_settings.FeatureConfig.TryGetValue(key, out JToken value)) continue;
                result.Add(new JObject { ["_id"] = key, ["key"] = key, ["value"] = new JObject { [key] = value.DeepClone() } });
            }
            return result;
        }

        // ---- devices ----

        private Reply RegisterDevice(Call c)
        {
            var body = c.Json();
            string id = (string)body["id"];
            if (string.IsNullOrEmpty(id)) throw new SeamFault(400, ErrorCodes.BadRequest, "Device id is required");
            DeviceOf(id).Info = body["info"]?.DeepClone();
            return new Reply(200, new JObject { ["id"] = id });
        }

        private Reply LinkDevice(Call c)
        {
            User user = RequireUser(c);
            string id = c.PathParams["deviceId"];
            DeviceOf(id).UserId = user.Id;
            return new Reply(200, new JObject { ["id"] = id });
        }

        private Device DeviceOf(string id)
        {
            if (!_devices.TryGetValue(id, out Device device)) _devices[id] = device = new Device();
            return device;
        }

        // ---- legal ----

        /// <summary>Each document with the asker's status for its current version: optin, optout or required.</summary>
        private Reply LegalDocuments(Call c)
        {
            if (!c.Query.TryGetValue("userId", out string userId) || string.IsNullOrEmpty(userId))
                throw new SeamFault(400, ErrorCodes.BadRequest, "userId is required");
            _opts.TryGetValue(userId, out List<JObject> opts);
            var data = new JArray();
            foreach (var doc in _settings.LegalDocuments)
            {
                JObject last = opts?.LastOrDefault(o => (string)o["type"] == doc.Type && (string)o["version"] == doc.Version);
                data.Add(new JObject
                {
                    ["legalDocument"] = new JObject
                    {
                        ["_id"] = doc.Type + "-" + doc.Version,
                        ["type"] = doc.Type,
                        ["version"] = doc.Version,
                        ["data"] = doc.Data,
                        ["locked"] = false,
                        ["urls"] = new JArray()
                    },
                    ["status"] = (string)last?["status"] ?? "required"
                });
            }
            return new Reply(200, new JObject { ["count"] = data.Count, ["data"] = data });
        }

        private Reply Opt(Call c)
        {
            if (!(c.Json() is JArray list))
                throw new SeamFault(400, ErrorCodes.BadRequest, "A list of opt records is required");
            var saved = new JArray();
            foreach (JObject opt in list.OfType<JObject>())
            {
                string userId = (string)opt["userId"], type = (string)opt["type"], status = (string)opt["status"];
                if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(type) || (status != "optin" && status != "optout"))
                    throw new SeamFault(400, ErrorCodes.BadRequest, "Each opt needs userId, type and status optin/optout");
                var record = (JObject)opt.DeepClone();
                record["_id"] = NewId(24);
                if (!_opts.TryGetValue(userId, out List<JObject> opts)) _opts[userId] = opts = new List<JObject>();
                opts.Add(record);
                saved.Add(record.DeepClone());
            }
            return new Reply(201, saved);
        }

        // ---- store ----

        private Reply InventorySearch(Call c)
        {
            User user = RequireUser(c);
            int limit = c.Query.TryGetValue("limit", out string l) && int.TryParse(l, out int n) ? n : 100;
            int skip = c.Query.TryGetValue("skip", out string s) && int.TryParse(s, out int m) ? m : 0;
            var page = new JArray(user.Inventory.Skip(skip).Take(limit).Select(i => i.DeepClone()));
            return new Reply(200, new JObject { ["skip"] = skip, ["limit"] = limit, ["count"] = page.Count, ["total"] = user.Inventory.Count, ["data"] = page });
        }

        private Reply CategoryProducts(Call c)
        {
            RequireUser(c);
            string key = c.PathParams["key"];
            if (!_settings.StoreCategories.TryGetValue(key, out JArray products))
                throw new SeamFault(404, ErrorCodes.NotFound, $"Unknown store category '{key}'");
            return new Reply(200, new JArray(products.OfType<JObject>().Select(ProductJson)));
        }

        // ---- progression ----

        private Reply ReadProgression(Call c)
        {
            string id = c.PathParams["id"];
            if (!_settings.Progressions.TryGetValue(id, out var progression))
                throw new SeamFault(404, ErrorCodes.NotFound, $"Unknown progression '{id}'");
            var levels = new JArray();
            for (int i = 0; i < progression.Levels.Count; i++)
                levels.Add(new JObject
                {
                    ["type"] = id,
                    ["name"] = progression.Levels[i].Name,
                    ["level"] = i + 1,
                    ["size"] = progression.Levels[i].Size,
                    ["first"] = i == 0,
                    ["last"] = i == progression.Levels.Count - 1,
                    ["rewards"] = new JArray()
                });
            return new Reply(200, new JObject
            {
                ["type"] = id,
                ["description"] = progression.Description,
                ["active"] = true,
                ["allowNegative"] = false,
                ["levels"] = levels
            });
        }

        /// <summary>The user's place in every progression, worked out from the points gathered.</summary>
        private Reply MyProgression(Call c)
        {
            User user = RequireUser(c);
            var progressions = new JObject();
            foreach (var entry in _settings.Progressions.Where(p => p.Value.Levels.Count > 0))
            {
                var levels = entry.Value.Levels;
                user.ProgressionTotals.TryGetValue(entry.Key, out long total);
                long before = 0;
                int index = 0;
                while (index < levels.Count - 1 && total >= before + levels[index].Size)
                {
                    before += levels[index].Size;
                    index++;
                }
                long max = levels[index].Size;
                long current = Math.Min(total - before, max);
                progressions[entry.Key] = new JObject
                {
                    ["level"] = index + 1,
                    ["total"] = total,
                    ["name"] = levels[index].Name,
                    ["max"] = max,
                    ["current"] = current,
                    ["first"] = index == 0,
                    ["last"] = index == levels.Count - 1,
                    ["percentage"] = (max > 0 ? current * 100 / max : 100).ToString(CultureInfo.InvariantCulture),
                    ["rewards"] = new JArray()
                };
            }
            return new Reply(200, new JObject { ["progressions"] = progressions });
        }

        // ---- balance ----

        private Reply ReadBalance(Call c)
        {
            return new Reply(200, BalanceJson(BalanceAt(c)));
        }

        /// <summary>Adds the signed "value" to the balance; a result below zero is refused.</summary>
        private Reply AdjustBalance(Call c)
        {
            Balance balance = BalanceAt(c);
            var body = c.Json();
            double? value = (double?)body["value"];
            if (value == null || value.Value != Math.Floor(value.Value))
                throw new SeamFault(400, ErrorCodes.BadRequest, "value must be a whole number");
            long delta = (long)value.Value;
            if (balance.Value + delta < 0)
                throw new SeamFault(400, ErrorCodes.BadRequest, "Insufficient balance");

            JObject before = BalanceJson(balance);
            balance.Value += delta;
            balance.Version++;
            balance.Updated = DateTime.UtcNow;
            var adjustment = new JObject
            {
                ["id"] = NewId(24),
                ["value"] = delta,
                ["uuid"] = Guid.NewGuid().ToString(),
                ["timestamp"] = Iso(balance.Updated),
                ["balanceValue"] = balance.Value,
                ["preAdjustmentBalance"] = before,
                ["postAdjustmentBalance"] = BalanceJson(balance)
            };
            // Echo what the client sent about the adjustment; absent fields stay absent.
            foreach (string field in new[] { "clientUUID", "clientCreatedDate", "source", "gameId", "metadata", "paymentUSD" })
                if (body[field] != null && body[field].Type != JTokenType.Null) adjustment[field] = body[field].DeepClone();
            return new Reply(200, adjustment);
        }

        /// <summary>The balance named by .../{idProvider}/{appId}/{entityType}/{entityId}/{balanceType}; entityId is the user id.</summary>
        private Balance BalanceAt(Call c)
        {
            if (c.PathParams["appId"] != _settings.AppId)
                throw new SeamFault(404, ErrorCodes.NotFound, "Unknown app id in path");
            return BalanceOf(FindUser(c.PathParams["entityId"]), c.PathParams["balanceType"]);
        }

        /// <summary>A balance type the user never had starts at zero.</summary>
        private static Balance BalanceOf(User user, string type)
        {
            if (!user.Balances.TryGetValue(type, out Balance balance))
            {
                var now = DateTime.UtcNow;
                user.Balances[type] = balance = new Balance { Id = user.Id + "-" + type, Version = 1, Created = now, Updated = now };
            }
            return balance;
        }

        private static JObject BalanceJson(Balance balance)
        {
            return new JObject
            {
                ["id"] = balance.Id,
                ["value"] = balance.Value,
                ["wholeNumber"] = true,
                ["created"] = Iso(balance.Created),
                ["updated"] = Iso(balance.Updated),
                ["version"] = balance.Version
            };
        }

        // ---- bonus ----

        private Reply SimpleBonusStatus(Call c)
        {
            User user = RequireUser(c);
            string type = c.PathParams["type"];
            if (!_settings.SimpleBonuses.ContainsKey(type))
                throw new SeamFault(404, ErrorCodes.NotFound, $"Unknown simple bonus '{type}'");
            var now = DateTime.UtcNow;
            if (!user.BonusNextTimes.TryGetValue(type, out DateTime next)) user.BonusNextTimes[type] = next = now;
            return new Reply(200, new JObject { ["currentTime"] = Iso(now), ["nextTime"] = Iso(next), ["ready"] = now >= next });
        }

        // ---- analytics ----

        private Reply PostAnalyticsEvent(Call c)
        {
            if (!(c.Json() is JObject analyticsEvent))
                throw new SeamFault(400, ErrorCodes.BadRequest, "An event object is required");
            _analyticsEvents.Add(analyticsEvent);
            return new Reply(200, new JObject());
        }

        // ---- helpers ----

        private static User RequireUser(Call c)
        {
            if (c.User == null) throw new SeamFault(401, ErrorCodes.NoSessionToken, "A session token is required");
            return c.User;
        }

        private User FindUser(string id)
        {
            if (!_users.TryGetValue(id, out User user)) throw new SeamFault(404, ErrorCodes.NotFound, $"Unknown user '{id}'");
            return user;
        }

        private static string NewId(int hexLength)
        {
            string hex = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
            return hex.Substring(0, hexLength);
        }

        private static string Iso(DateTime time)
        {
            return time.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture);
        }
    }
}
