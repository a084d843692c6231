// Stand-in for the Seam game backend (store service): product catalogue, orders (start, cancel, confirm, verify) and crediting what was bought.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeamServerStub
{
    public sealed partial class SeamServer
    {
        private sealed class StoreData
        {
            /// <summary>Category key -> its products, in the store's product shape.</summary>
            [JsonProperty("storeCategories")] public Dictionary<string, JArray> StoreCategories = new Dictionary<string, JArray>();
            /// <summary>The promotions answered as the current ones unless server-data.json gives some.</summary>
            [JsonProperty("promotions")] public JArray Promotions = new JArray();
        }

        private sealed class Order
        {
            public string Id;
            public string UserId;
            public JObject Product;
            public JObject Price;
            public string Platform;
            /// <summary>pending -> completed or cancelled.</summary>
            public string State;
            public string ApplicationName;
            public DateTime Created;
            public DateTime Updated;
        }

        private readonly Dictionary<string, Order> _orders = new Dictionary<string, Order>();
        /// <summary>Store transactions already used to complete an order.</summary>
        private readonly HashSet<string> _usedTransactions = new HashSet<string>();

        partial void RegisterStoreRoutes()
        {
            // The catalogue is kept in store-data.json; its categories replace those of the same key in server-data.json.
            var data = JsonConvert.DeserializeObject<StoreData>(File.ReadAllText(SeamServerSettings.FindDataFile("store-data.json")));
            foreach (var category in data.StoreCategories)
                _settings.StoreCategories[category.Key] = category.Value;
            if (_settings.Promotions.Count == 0) _settings.Promotions = data.Promotions;

            Map("GET", "/store/v1/products", c => { RequireUser(c); return new Reply(200, new JArray(CatalogueProducts().Select(ProductJson))); });
            Map("GET", "/store/v1/product/{sku}", c => { RequireUser(c); return new Reply(200, ProductJson(CatalogueProduct(c.PathParams["sku"]))); });
            Map("POST", "/store/v1/orders/start", StartOrder);
            Map("POST", "/store/v1/orders/verify", VerifyOrder);
            Map("POST", "/store/v1/orders/{id}/cancel", CancelOrder);
            Map("POST", "/store/v1/orders/{id}/confirm", ConfirmOrder);
        }

        /// <summary>Every enabled product of every category, once each.</summary>
        private IEnumerable<JObject> CatalogueProducts()
        {
            return _settings.StoreCategories.Values.SelectMany(products => products.OfType<JObject>())
                .Where(p => (bool?)p["enabled"] != false)
                .GroupBy(p => (string)p["_id"]).Select(g => g.First());
        }

        /// <summary>A product in the store's shape: its store ids and prices are lists, empty when the data gives none.</summary>
        private static JObject ProductJson(JObject product)
        {
            var json = (JObject)product.DeepClone();
            if (json["storeIds"] == null) json["storeIds"] = new JArray();
            if (json["prices"] == null) json["prices"] = new JArray();
            return json;
        }

        private JObject CatalogueProduct(string sku)
        {
            return CatalogueProducts().FirstOrDefault(p => (string)p["_id"] == sku)
                ?? throw new SeamFault(404, ErrorCodes.NotFound, $"Unknown product '{sku}'");
        }

        /// <summary>Opens a pending order for one unit of the product, priced in the currency asked for (else its first price).</summary>
        private Reply StartOrder(Call c)
        {
            User user = RequireUser(c);
            JToken body = c.Json();
            JObject product = CatalogueProduct((string)body["_id"]);
            var prices = (product["prices"] as JArray)?.OfType<JObject>().ToList() ?? new List<JObject>();
            JObject price = prices.FirstOrDefault(p => (string)p["currencyCode"] == (string)body["currency"]) ?? prices.FirstOrDefault();
            var now = DateTime.UtcNow;
            var order = new Order
            {
                Id = NewId(24), UserId = user.Id, Product = product, Price = price, State = "pending",
                Platform = (string)body["platform"], ApplicationName = (string)body["applicationName"], Created = now, Updated = now
            };
            _orders[order.Id] = order;
            return new Reply(201, OrderJson(order));
        }

        /// <summary>Cancels a pending order of the caller; a finished one is refused with 409.</summary>
        private Reply CancelOrder(Call c)
        {
            Order order = PendingOrder(RequireUser(c), c.PathParams["id"]);
            order.State = "cancelled";
            order.Updated = DateTime.UtcNow;
            return new Reply(200, OrderJson(order));
        }

        /// <summary>
        /// Completes an order paid in virtual currency ("seam" platform): the price is taken from the
        /// balance of its currency (refused when short) and the product is credited.
        /// </summary>
        private Reply ConfirmOrder(Call c)
        {
            User user = RequireUser(c);
            Order order = PendingOrder(user, c.PathParams["id"]);
            if (order.Platform != "seam" || (string)order.Price?["currencyType"] != "VIRTUAL")
                throw new SeamFault(409, ErrorCodes.BadRequest, "Only a virtual-currency order is confirmed; a real-money order is verified");
            string currency = (string)order.Price["currencyCode"];
            long cost = (long)Math.Ceiling((double?)order.Price["amount"] ?? 0);
            if (BalanceOf(user, currency).Value < cost)
                throw new SeamFault(400, ErrorCodes.BadRequest, "Insufficient balance");
            AddToBalance(user, currency, -cost);
            return new Reply(200, Complete(user, order));
        }

        /// <summary>
        /// Completes a real-money order from the store receipt (base64 of the store's receipt JSON,
        /// {"Store", "TransactionID", "Payload"}). The receipt counts only when the store itself
        /// charged that transaction for this order's product, and a transaction completes one order.
        /// </summary>
        private Reply VerifyOrder(Call c)
        {
            User user = RequireUser(c);
            JToken body = c.Json();
            Order order = PendingOrder(user, (string)body["orderId"]);
            if ((string)body["platform"] != order.Platform)
                throw new SeamFault(400, ErrorCodes.BadRequest, "The order was started on another platform");

            JObject receipt;
            try { receipt = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)body["receipt"] ?? ""))); }
            catch (Exception e) when (e is FormatException || e is JsonException) { throw new SeamFault(400, ErrorCodes.BadRequest, "Receipt is not a store receipt"); }
            string transaction = (string)receipt["TransactionID"];
            if (string.IsNullOrEmpty(transaction) || !UnityEngine.Purchasing.StoreLedger.WasCharged(transaction, (string)order.Product["_id"]))
                throw new SeamFault(400, ErrorCodes.BadRequest, "The store has no such purchase of this product");
            if (!_usedTransactions.Add(transaction))
                throw new SeamFault(400, ErrorCodes.BadRequest, "Receipt already used");
            return new Reply(200, Complete(user, order));
        }

        private Order PendingOrder(User user, string id)
        {
            if (id == null || !_orders.TryGetValue(id, out Order order) || order.UserId != user.Id)
                throw new SeamFault(404, ErrorCodes.NotFound, $"Unknown order '{id}'");
            if (order.State != "pending")
                throw new SeamFault(409, ErrorCodes.BadRequest, $"Order is {order.State}, not pending");
            return order;
        }

        /// <summary>Marks the order completed and credits the product's balanceAmount to its balanceType.</summary>
        private JObject Complete(User user, Order order)
        {
            JToken attributes = order.Product["attributeSet"]?["attributes"];
            string type = (string)attributes?["balanceType"];
            long amount = (long?)attributes?["balanceAmount"] ?? 0;
            if (!string.IsNullOrEmpty(type) && amount > 0) AddToBalance(user, type, amount);
            order.State = "completed";
            order.Updated = DateTime.UtcNow;
            return OrderJson(order);
        }

        private static void AddToBalance(User user, string type, long amount)
        {
            Balance balance = BalanceOf(user, type);
            balance.Value += amount;
            balance.Version++;
            balance.Updated = DateTime.UtcNow;
        }

        private static JObject OrderJson(Order order)
        {
            return new JObject
            {
                ["_id"] = order.Id,
                ["state"] = order.State,
                ["userId"] = order.UserId,
                ["created"] = Iso(order.Created),
                ["updated"] = Iso(order.Updated),
                ["items"] = new JArray { new JObject { ["product"] = order.Product.DeepClone(), ["quantity"] = 1, ["price"] = order.Price?.DeepClone() } },
                ["platform"] = order.Platform,
                ["applicationName"] = order.ApplicationName
            };
        }
    }
}
