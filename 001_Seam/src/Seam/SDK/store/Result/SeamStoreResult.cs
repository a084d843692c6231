/*
 * Typed results for store calls, each extending SeamBaseResult and named after one operation.
 * Calls that return data add one public property whose name and type are both the model it holds:
 * a product, an order, a search page, a category tree or an inventory item. Calls that return
 * nothing add no members and expose only what SeamBaseResult gives. Several results share a model,
 * so the same product, order, category or attribute set shape comes back from reads, creates,
 * updates and validations.
 */
using Seam.SDK.Core;
using Seam.SDK.store.Model;
using UnityEngine;

namespace Seam.SDK.store.Result
{
    public class GetProductsResult : SeamBaseResult
    {
        /// <summary>
        /// The property and its type share a name, which C# allows; inside this class the compiler
        /// resolves the name by context. The property stays null until something sets it.
        /// </summary>
        public StoreV1ProductsResponseModel StoreV1ProductsResponseModel { set; get; }
    }

    public class GetProductBySkuResult : SeamBaseResult
    {
        public StoreV1ProductModel StoreV1ProductModel { set; get; }
    }

    /// <summary>
    /// Holds the same StoreV1ProductsResponseModel as GetProductsResult and
    /// GetCategoriesProductsByKeyResult, so code reading product lists can treat the three alike.
    /// </summary>
    public class GetProductsBySkuResult : SeamBaseResult
    {
        public StoreV1ProductsResponseModel StoreV1ProductsResponseModel { set; get; }
    }

    public class PostProductCreateResult : SeamBaseResult
    {
        public StoreV1ProductModel StoreV1ProductModel { set; get; }
    }

    /// <summary>
    /// No members of its own: a caller gets only what SeamBaseResult carries.
    /// </summary>
    public class DeleteProductResult : SeamBaseResult
    {
    }

    public class GetProductSearchResult : SeamBaseResult
    {
        public StoreV1ProductSearchModel StoreV1ProductSearchModel { set; get; }
    }

    public class ValidateProductResult : SeamBaseResult
    {
        public StoreV1ProductModel StoreV1ProductModel { set; get; }
    }

    public class PutProductUpdateResult : SeamBaseResult
    {
        public StoreV1ProductModel StoreV1ProductModel { set; get; }
    }

    public class GetOrderByIdResult : SeamBaseResult
    {
        public StoreV1OrderModel StoreV1OrderModel { set; get; }
    }

    public class DeleteOrderResult : SeamBaseResult
    {
    }

    /// <summary>
    /// Starting an order returns a full StoreV1OrderModel, as do adding, modifying and deleting an
    /// order item below.
    /// </summary>
    public class PostStartOrderResult : SeamBaseResult
    {
        public StoreV1OrderModel StoreV1OrderModel { set; get; }
    }

    /// <summary>
    /// The cancel, confirm, verify, retry, complete, close and refund results add no order model.
    /// To see an order after one of these calls, a caller must fetch it again, for example through
    /// GetOrderByIdResult.
    /// </summary>
    public class PostCancelOrderResult : SeamBaseResult
    {
    }

    public class PostConfirmOrderResult : SeamBaseResult
    {
    }

    public class PostVerifyOrderResult : SeamBaseResult
    {
    }

    public class PostRetryVerificationOrderResult : SeamBaseResult
    {
    }

    public class PostRetryComfirmationOrderResult : SeamBaseResult
    {
    }

    public class PostCompleteOrderResult : SeamBaseResult
    {
    }

    public class PostCloseOrderResult : SeamBaseResult
    {
    }

    public class GetOrderSearchResult : SeamBaseResult
    {
        public StoreV1OrderSearchModel StoreV1OrderSearchModel { set; get; }
    }

    public class PostRefundOrderResult : SeamBaseResult
    {
    }

    public class PutAddOrderItemResult : SeamBaseResult
    {
        public StoreV1OrderModel StoreV1OrderModel { set; get; }
    }

    public class PutModifyOrderItemResult : SeamBaseResult
    {
        public StoreV1OrderModel StoreV1OrderModel { set; get; }
    }

    public class DeleteOrderItemResult : SeamBaseResult
    {
        public StoreV1OrderModel StoreV1OrderModel { set; get; }
    }

    /// <summary>
    /// A single grant returns a StoreV1ResponseGrantModel; the batch variant below carries nothing
    /// beyond SeamBaseResult.
    /// </summary>
    public class GrantProductsResult : SeamBaseResult
    {
        public StoreV1ResponseGrantModel StoreV1ResponseGrantModel { set; get; }
    }

    public class BatchGrantProductsResult : SeamBaseResult
    {
    }

    public class GetInventorySearchResult : SeamBaseResult
    {
        public StoreV1InventorySearchModel StoreV1InventorySearchModel { set; get; }
    }

    /// <summary>
    /// Holds a plain list of inventory items with no paging fields, unlike GetInventorySearchResult
    /// above.
    /// </summary>
    public class GetUserInventoryResult : SeamBaseResult
    {
        public StoreV1InventoryItemsModel StoreV1InventoryItemsModel { set; get; }
    }

    public class DeleteUserInventoryResult : SeamBaseResult
    {
    }

    /// <summary>
    /// Consume, add, retrieve and update each return one StoreV1InventoryItemModel, whose quantity
    /// is int? and may be null.
    /// </summary>
    public class ConsumeInventoryItemResult : SeamBaseResult
    {
        public StoreV1InventoryItemModel StoreV1InventoryItemModel { set; get; }
    }

    public class AddInventoryItemResult : SeamBaseResult
    {
        public StoreV1InventoryItemModel StoreV1InventoryItemModel { set; get; }
    }

    public class RetrieveInventoryResult : SeamBaseResult
    {
        public StoreV1InventoryItemModel StoreV1InventoryItemModel { set; get; }
    }

    public class PutInventoryUpdateResult : SeamBaseResult
    {
        public StoreV1InventoryItemModel StoreV1InventoryItemModel { set; get; }
    }

    public class DeleteInventoryItemResult : SeamBaseResult
    {
    }

    public class ValidateCategoryResult : SeamBaseResult
    {
        public StoreV1CategoryModel StoreV1CategoryModel { set; get; }
    }

    /// <summary>
    /// Both tree results carry StoreV1CategoryTreeModel, a flat list of nodes rather than a nested
    /// structure. Each node carries its parentId and a hasSubCategories flag.
    /// </summary>
    public class GetCategoriesTreeByIdResult : SeamBaseResult
    {
        public StoreV1CategoryTreeModel StoreV1CategoryTreeModel { set; get; }
    }

    public class GetCategoriesTreeResult : SeamBaseResult
    {
        public StoreV1CategoryTreeModel StoreV1CategoryTreeModel { set; get; }
    }

    public class GetCategoriesSearchResult : SeamBaseResult
    {
        public StoreV1CategorySearchModel StoreV1CategorySearchModel { set; get; }
    }

    public class GetCategoriesProductsByKeyResult : SeamBaseResult
    {
        public StoreV1ProductsResponseModel StoreV1ProductsResponseModel { set; get; }
    }

    public class GetCategoryByIdResult : SeamBaseResult
    {
        public StoreV1CategoryModel StoreV1CategoryModel { set; get; }
    }

    public class DeleteCategoriesResult : SeamBaseResult
    {
    }

    public class GetCategoriesWithRestrictionResult : SeamBaseResult
    {
        public StoreV1CategoryRestrictedModel StoreV1CategoryRestrictedModel { set; get; }
    }

    public class PutCategoriesUpdateResult : SeamBaseResult
    {
        public StoreV1CategoryModel StoreV1CategoryModel { set; get; }
    }

    public class PostCategoriesCreateResult : SeamBaseResult
    {
        public StoreV1CategoryModel StoreV1CategoryModel { set; get; }
    }

    public class GetCategoryAscendantsResult : SeamBaseResult
    {
        public StoreV1CategoryAscendantsModel StoreV1CategoryAscendantsModel { set; get; }
    }

    /// <summary>
    /// Validate, create, get and update of an attribute set return StoreV1AttributeSetModel; only
    /// the search returns the paged model.
    /// </summary>
    public class ValidateAttributeSetResult : SeamBaseResult
    {
        public StoreV1AttributeSetModel StoreV1AttributeSetModel { set; get; }
    }

    public class PostAttributeSetCreateResult : SeamBaseResult
    {
        public StoreV1AttributeSetModel StoreV1AttributeSetModel { set; get; }
    }

    public class GetAttributeSetSearchResult : SeamBaseResult
    {
        public StoreV1AttributeSetSearchModel StoreV1AttributeSetSearchModel { set; get; }
    }

    public class GetAttributeSetResult : SeamBaseResult
    {
        public StoreV1AttributeSetModel StoreV1AttributeSetModel { set; get; }
    }

    public class PutAttributeSetUpdateResult : SeamBaseResult
    {
        public StoreV1AttributeSetModel StoreV1AttributeSetModel { set; get; }
    }

    public class DeleteAttributeSetResult : SeamBaseResult
    {
    }
}
