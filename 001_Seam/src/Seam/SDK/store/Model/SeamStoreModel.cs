/*
 * Plain data shapes for a store service's JSON: prices, attribute definitions and values,
 * categories, products, orders, grants and inventory items, each a set of public get/set
 * properties with no logic. Larger shapes nest smaller ones. A product holds its prices, category
 * references, attribute values and hooks, and an order holds items that each wrap a product and a
 * price. Every search model pairs four paging numbers with a list of one record type. Most classes
 * carry the JsonSerialization mark from Seam.SDK.Utils.Json; the three that extend List do not.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.store.Model
{
    [JsonSerialization]
    public class StoreV1PriceModel
    {
        public String currencyType { get; set; }

        public String currencyId { get; set; }

        public String currencyCode { get; set; }

        /// <summary>
        /// Held as a double, so decimal amounts are binary approximations: 0.1 plus 0.2 gives
        /// 0.30000000000000004. This matters when summing prices or comparing them for equality.
        /// </summary>
        public double amount { get; set; }
    }

    [JsonSerialization]
    public class StoreV1AttributeModel
    {
        public String key { get; set; }

        public String description { get; set; }

        public String type { get; set; }

        public Boolean required { get; set; }

        /// <summary>
        /// Typed as object, so the runtime type of a default depends on what the deserializer
        /// produces for the JSON value. A caller must test its type before casting.
        /// </summary>
        public object defaultValue { get; set; }
    }

    [JsonSerialization]
    public class StoreV1AttributeSetModel
    {
        public String _id { get; set; }

        public String description { get; set; }

        public List<StoreV1AttributeModel> attributes { get; set; }
    }

    /// <summary>
    /// Here and in each search model below, skip, limit, count and total are doubles. A page size
    /// of 20 arrives as 20.0 and must be cast to int before it is used as an index or loop bound.
    /// </summary>
    [JsonSerialization]
    public class StoreV1AttributeSetSearchModel
    {
        public double skip { get; set; }

        public double limit { get; set; }

        public double count { get; set; }

        public double total { get; set; }

        public List<StoreV1AttributeSetModel> data { get; set; }
    }

    [JsonSerialization]
    public class StoreV1AttributeSetValueModel
    {
        public String _id { get; set; }

        /// <summary>
        /// Maps each attribute key to an untyped value. A dictionary can't hold the same key twice,
        /// and each value needs a type check before use. StoreV1ProductModel and
        /// StoreV1InventoryItemModel embed this shape, not StoreV1AttributeSetModel.
        /// </summary>
        public Dictionary<string, object> attributes { get; set; }
    }

    [JsonSerialization]
    public class StoreV1CategoryModel
    {
        public String _id { get; set; }

        public String name { get; set; }

        public String parentId { get; set; }

        public String sortBy { get; set; }

        public String catalogId { get; set; }
    }

    [JsonSerialization]
    public class StoreV1CategorySearchModel
    {
        public double skip { get; set; }

        public double limit { get; set; }

        public double count { get; set; }

        public double total { get; set; }

        public List<StoreV1CategoryModel> data { get; set; }
    }

    [JsonSerialization]
    public class StoreV1CategoryItemModel
    {
        public String _id { get; set; }

        public String name { get; set; }
    }

    [JsonSerialization]
    public class StoreV1CategoryParentModel
    {
        public String _id { get; set; }

        public String name { get; set; }

        public String parentId { get; set; }

        /// <summary>
        /// Only this parent shape carries an int level. StoreV1CategoryAscendantsModel gathers
        /// these parents in its categories list beside its own category fields.
        /// </summary>
        public int level { get; set; }
    }

    [JsonSerialization]
    public class StoreV1CategoryAscendantsModel
    {
        public String _id { get; set; }

        public String name { get; set; }

        public String parentId { get; set; }

        public String sortBy { get; set; }

        public String catalogId { get; set; }

        public List<StoreV1CategoryParentModel> categories { get; set; }
    }

    /// <summary>
    /// Has no members of its own: it is the list itself, so result code can type a whole collection
    /// of tree nodes with one named class. StoreV1CategoryRestrictedModel and
    /// StoreV1InventoryItemsModel follow the same pattern.
    /// </summary>
    public class StoreV1CategoryTreeModel : List<StoreV1CategoryTreeNodeModel>
    {
    }

    [JsonSerialization]
    public class StoreV1CategoryTreeNodeModel
    {
        public String _id { get; set; }

        public String name { get; set; }

        public String catalogId { get; set; }

        public String parentId { get; set; }

        public Boolean hasSubCategories { get; set; }

        public String sortBy { get; set; }
    }

    public class StoreV1CategoryRestrictedModel : List<StoreV1CategoryModel>
    {
    }

    [JsonSerialization]
    public class StoreV1ProductModel
    {
        public String _id { get; set; }

        public String type { get; set; }

        public String name { get; set; }

        public List<StoreV1StoreProductIdModel> storeIds { get; set; }

        public StoreV1AttributeSetValueModel attributeSet { get; set; }

        public List<StoreV1PriceModel> prices { get; set; }

        public Boolean enabled { get; set; }

        public List<StoreV1CategoryItemModel> categories { get; set; }

        public List<String> bundle { get; set; }

        /// <summary>
        /// Typed as StoreV1ProductModel itself, so products can nest. A serializer walking the
        /// object goes one level deeper for each non-null _originalDoc.
        /// </summary>
        public StoreV1ProductModel _originalDoc { get; set; }

        public List<StoreV1HookItem> _hooks { get; set; }
    }

    [JsonSerialization]
    public class StoreV1ProductSearchModel
    {
        public double skip { get; set; }

        public double limit { get; set; }

        public double count { get; set; }

        public double total { get; set; }

        public List<StoreV1ProductModel> data { get; set; }
    }

    [JsonSerialization]
    public class StoreV1HookItem
    {
        public String service { get; set; }

        public List<String> relatedIds { get; set; }
    }

    [JsonSerialization]
    public class StoreV1OrderEvent
    {
        /// <summary>
        /// A non-nullable DateTime: until something assigns it, it holds DateTime.MinValue rather
        /// than null. An absent date can't be told apart from that value, and the same holds for
        /// the other dates below.
        /// </summary>
        [JsonIsoDateTimeConverter]
        public DateTime eventDate { get; set; }

        public String type { get; set; }

        /// <summary>
        /// An open map whose keys and value types are not tied to type by anything here, so readers
        /// must check each entry before casting.
        /// </summary>
        public Dictionary<string, object> data { get; set; }
    }

    [JsonSerialization]
    public class StoreV1OrderFinishModel
    {
        public String reason { get; set; }
    }

    [JsonSerialization]
    public class StoreV1OrderItemModel
    {
        public StoreV1ProductModel product { get; set; }

        /// <summary>
        /// A plain int, unlike the int? quantity on grants and inventory items, so zero is the only
        /// way to express "none" here.
        /// </summary>
        public int quantity { get; set; }

        public StoreV1PriceModel price { get; set; }
    }

    [JsonSerialization]
    public class StoreV1OrderItemRequestModel
    {
        public String _id { get; set; }

        public String currency { get; set; }

        public int quantity { get; set; }

        public String platform { get; set; }

        public String applicationName { get; set; }

        public String applicationVersion { get; set; }

        public Dictionary<string, object> metadata { get; set; }
    }

    [JsonSerialization]
    public class StoreV1OrderModel
    {
        public String _id { get; set; }

        public String state { get; set; }

        public String userId { get; set; }

        [JsonIsoDateTimeConverter]
        public DateTime created { get; set; }

        [JsonIsoDateTimeConverter]
        public DateTime updated { get; set; }

        public List<StoreV1OrderItemModel> items { get; set; }

        /// <summary>
        /// A double like the price amounts, with the same rounding behaviour when balances are
        /// added or compared.
        /// </summary>
        public double paymentBalance { get; set; }

        public String platform { get; set; }

        public String applicationName { get; set; }

        public List<StoreV1OrderEvent> events { get; set; }

        public StoreV1ReceiptModel receipt { get; set; }
    }

    [JsonSerialization]
    public class StoreV1OrderSearchModel
    {
        public double skip { get; set; }

        public double limit { get; set; }

        public double count { get; set; }

        public double total { get; set; }

        public List<StoreV1OrderModel> data { get; set; }
    }

    [JsonSerialization]
    public class StoreV1OrderVerifyModel
    {
        public String orderId { get; set; }

        public String receipt { get; set; }

        public String platform { get; set; }
    }

    [JsonSerialization]
    public class StoreV1ProductGrantModel
    {
        public String originId { get; set; }

        public String orderId { get; set; }

        public String type { get; set; }

        public String sku { get; set; }

        /// <summary>
        /// Nullable, like balanceAmount, so a grant can leave the count out entirely instead of
        /// sending zero. By contrast, deliver is a plain Boolean and is false unless set.
        /// </summary>
        public int? quantity { get; set; }

        public String balanceType { get; set; }

        public double? balanceAmount { get; set; }

        public Boolean deliver { get; set; }
    }

    [JsonSerialization]
    public class StoreV1ProductResponseGrantModel
    {
        public String originId { get; set; }

        public String orderId { get; set; }

        public StoreV1ProductModel product { get; set; }

        public Dictionary<string, object> statusResp { get; set; }

        public String status { get; set; }
    }

    [JsonSerialization]
    public class StoreV1BatchGrantModel
    {
        public String userQuery { get; set; }

        public List<String> userIds { get; set; }

        public String origin { get; set; }

        public List<StoreV1ProductGrantModel> products { get; set; }
    }

    [JsonSerialization]
    public class StoreV1InventoryItemModel
    {
        public String userId { get; set; }

        public String name { get; set; }

        public String productId { get; set; }

        public StoreV1AttributeSetValueModel attributeSet { get; set; }

        public int? quantity { get; set; }

        [JsonIsoDateTimeConverter]
        public DateTime delivered { get; set; }

        [JsonIsoDateTimeConverter]
        public DateTime updated { get; set; }
    }

    /// <summary>
    /// A list type with no added members. GetUserInventoryResult holds it, whereas
    /// GetInventorySearchResult holds the paged StoreV1InventorySearchModel.
    /// </summary>
    public class StoreV1InventoryItemsModel : List<StoreV1InventoryItemModel>
    {
    }

    [JsonSerialization]
    public class StoreV1InventorySearchModel
    {
        public double skip { get; set; }

        public double limit { get; set; }

        public double count { get; set; }

        public double total { get; set; }

        public List<StoreV1InventoryItemModel> data { get; set; }
    }
}
