/*
 * Argument holders for store calls, each named after one operation and carrying only the string
 * values it takes: an id, a sku, a productId, a userId, a key, a restriction, or skip and limit.
 * Every class carries the JsonSerialization mark and has only string properties. Numbers and ids
 * alike must therefore be turned into text before they are set.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.store.Path
{
    /// <summary>
    /// Takes a sku rather than an id, unlike the product delete and update holders that follow.
    /// </summary>
    [JsonSerialization]
    public class GetProductBySkuPathObject
    {
        public string sku { get; set; }
    }

    [JsonSerialization]
    public class DeleteProductPathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class PutProductUpdatePathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class GetOrderByIdPathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class DeleteOrderPathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class PostCancelOrderPathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class PostConfirmOrderPathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class PostVerifyOrderPathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class PostRetryVerificationOrderPathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class PostRetryComfirmationOrderPathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class PostCompleteOrderPathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class PostCloseOrderPathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class PostRefundOrderPathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class PutAddOrderItemPathObject
    {
        public string id { get; set; }
    }

    /// <summary>
    /// Takes two values, id and sku. DeleteOrderItemPathObject takes the same pair, while
    /// PutAddOrderItemPathObject takes only id.
    /// </summary>
    [JsonSerialization]
    public class PutModifyOrderItemPathObject
    {
        public string id { get; set; }
        public string sku { get; set; }
    }

    [JsonSerialization]
    public class DeleteOrderItemPathObject
    {
        public string id { get; set; }
        public string sku { get; set; }
    }

    /// <summary>
    /// skip and limit are strings here, though the search models return them as doubles. Formatting
    /// a read-back 20.0 with ToString() yields "20", which is the text to set.
    /// </summary>
    [JsonSerialization]
    public class GetUserInventoryPathObject
    {
        public string skip { get; set; }
        public string limit { get; set; }
    }

    [JsonSerialization]
    public class DeleteUserInventoryPathObject
    {
        public string userId { get; set; }
    }

    [JsonSerialization]
    public class ConsumeInventoryItemPathObject
    {
        public string productId { get; set; }
    }

    [JsonSerialization]
    public class RetrieveInventoryPathObject
    {
        public string productId { get; set; }
    }

    [JsonSerialization]
    public class PutInventoryUpdatePathObject
    {
        public string productId { get; set; }
    }

    /// <summary>
    /// The only holder with both productId and userId. ConsumeInventoryItem, RetrieveInventory and
    /// PutInventoryUpdate take productId alone, and DeleteUserInventoryPathObject takes userId
    /// alone.
    /// </summary>
    [JsonSerialization]
    public class DeleteInventoryItemPathObject
    {
        public string productId { get; set; }
        public string userId { get; set; }
    }

    [JsonSerialization]
    public class GetCategoriesTreeByIdPathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class DeleteCategoriesPathObject
    {
        public string id { get; set; }
    }

    /// <summary>
    /// Takes a restriction string instead of an id. The matching result holds a
    /// StoreV1CategoryRestrictedModel list.
    /// </summary>
    [JsonSerialization]
    public class GetCategoriesWithRestrictionPathObject
    {
        public string restriction { get; set; }
    }

    [JsonSerialization]
    public class PutCategoriesUpdatePathObject
    {
        public string id { get; set; }
    }

    /// <summary>
    /// Takes a key, not an id. Its matching result carries StoreV1ProductsResponseModel.
    /// </summary>
    [JsonSerialization]
    public class GetCategoriesProductsByKeyPathObject
    {
        public string key { get; set; }
    }

    [JsonSerialization]
    public class GetCategoryByIdPathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class GetCategoryAscendantsPathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class GetAttributeSetPathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class PutAttributeSetUpdatePathObject
    {
        public string id { get; set; }
    }

    [JsonSerialization]
    public class DeleteAttributeSetPathObject
    {
        public string id { get; set; }
    }
}
