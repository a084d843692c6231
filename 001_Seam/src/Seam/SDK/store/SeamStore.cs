using System;
using System.Collections.Generic;
using Seam.SDK.store;
using Seam.SDK.store.Model;
using Seam.SDK.store.Result;
using Seam.SDK.store.Path;

namespace Seam.SDK.store
{
	// <summary>
	// The interface SeamStore.
	// </summary>
	public interface SeamStore
	{
        /// <summary>
        /// Add a category by merchant id
        /// </summary>
        /// <param name="storeV1CategoryModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void postCategoriesCreate(StoreV1CategoryModel storeV1CategoryModel, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PostCategoriesCreateResult> callback = null);
        /// <summary>
        /// Add a category by merchant id
        /// </summary>
        /// <param name="storeV1CategoryModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
        void postCategoriesCreate(StoreV1CategoryModel storeV1CategoryModel, Action<PostCategoriesCreateResult> callback = null);

        /// <summary>
        /// Get information of all products under a given category (ex. cat1/cat2)
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getCategoriesProductsByKey(GetCategoriesProductsByKeyPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetCategoriesProductsByKeyResult> callback = null);
        /// <summary>
        /// Get information of all products under a given category (ex. cat1/cat2)
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getCategoriesProductsByKey(GetCategoriesProductsByKeyPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetCategoriesProductsByKeyResult> callback = null);
        /// <summary>
        /// Get a category by it's id
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getCategoryById(GetCategoryByIdPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetCategoryByIdResult> callback = null);
        /// <summary>
        /// Get a category by it's id
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getCategoryById(GetCategoryByIdPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetCategoryByIdResult> callback = null);
        /// <summary>
        /// Get a category by it's id
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        void getCategoryById(GetCategoryByIdPathObject pathParams, Action<GetCategoryByIdResult> callback = null);
        /// <summary>
        /// Get a category by it's id
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
		void getCategoryById(GetCategoryByIdPathObject pathParams, string sessionToken, Action<GetCategoryByIdResult> callback = null);
        /// <summary>
        /// get ascending categories until the root for given categories filtering out categories with isActive=false and/or isVisible=false when applicable
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getCategoryAscendants(GetCategoryAscendantsPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetCategoryAscendantsResult> callback = null);
        /// <summary>
        /// get ascending categories until the root for given categories filtering out categories with isActive=false and/or isVisible=false when applicable
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void getCategoryAscendants(GetCategoryAscendantsPathObject pathParams, Action<GetCategoryAscendantsResult> callback = null);
        /// <summary>
        /// get given category and all its descendant filtering out categories with isActive=false and/or isVisible=false when applicable
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getCategoriesTreeById(GetCategoriesTreeByIdPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetCategoriesTreeByIdResult> callback = null);
        /// <summary>
        /// get given category and all its descendant filtering out categories with isActive=false and/or isVisible=false when applicable
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void getCategoriesTreeById(GetCategoriesTreeByIdPathObject pathParams, Action<GetCategoriesTreeByIdResult> callback = null);
        /// <summary>
        /// filter the tree with given parameters, filter out categories with isActive=false and/or isVisible=false when applicable, and return the categories collection
        /// </summary>
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
        void getCategoriesTree(System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetCategoriesTreeResult> callback = null);
        /// <summary>
        /// filter the tree with given parameters, filter out categories with isActive=false and/or isVisible=false when applicable, and return the categories collection
        /// </summary>
        /// <param name="callback"></param> Callback action.
        void getCategoriesTree(Action<GetCategoriesTreeResult> callback = null);
        /// <summary>
        /// Update a category by it's id
        /// </summary>
        /// <param name="storeV1CategoryModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void putCategoriesUpdate(StoreV1CategoryModel storeV1CategoryModel, PutCategoriesUpdatePathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PutCategoriesUpdateResult> callback = null);
        /// <summary>
        /// Update a category by it's id
        /// </summary>
        /// <param name="storeV1CategoryModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void putCategoriesUpdate(StoreV1CategoryModel storeV1CategoryModel, PutCategoriesUpdatePathObject pathParams, Action<PutCategoriesUpdateResult> callback = null);
        /// <summary>
        /// delete a category by it's id
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void deleteCategories(DeleteCategoriesPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<DeleteCategoriesResult> callback = null);
        /// <summary>
        /// delete a category by it's id
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        void deleteCategories(DeleteCategoriesPathObject pathParams, Action<DeleteCategoriesResult> callback = null);
        /// <summary>
        /// get categories by name with given limit
        /// </summary>
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getCategoriesSearch(System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetCategoriesSearchResult> callback = null);
        /// <summary>
        /// Gets the categories visible to the currently logged-in Device ID with the given filters called as restrictions. When result size is zero which means, despite having valid criteria, there are no purchasable products under any category, the category list will be empty.
        /// </summary>
        /// <param name="callback"></param> Callback action.
        void getCategoriesWithRestriction(GetCategoriesWithRestrictionPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetCategoriesWithRestrictionResult> callback = null);
        /// <summary>
        /// validate given category by following parent categories and their limitations
        /// </summary>
        /// <param name="storeV1CategoryModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void validateCategory(StoreV1CategoryModel storeV1CategoryModel, System.Collections.Generic.Dictionary<string, string> queryParams, Action<ValidateCategoryResult> callback = null);
        /// <summary>
        /// validate given category by following parent categories and their limitations
        /// </summary>
        /// <param name="storeV1CategoryModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
        void validateCategory(StoreV1CategoryModel storeV1CategoryModel, Action<ValidateCategoryResult> callback = null);
        /// <summary>
        /// Add an attribute set
        /// </summary>
        /// <param name="storeV1AttributeSetModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void postAttributeSetCreate(StoreV1AttributeSetModel storeV1AttributeSetModel, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PostAttributeSetCreateResult> callback = null);
        /// <summary>
        /// Add an attribute set
        /// </summary>
        /// <param name="storeV1AttributeSetModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
        void postAttributeSetCreate(StoreV1AttributeSetModel storeV1AttributeSetModel, Action<PostAttributeSetCreateResult> callback = null);
        /// <summary>
        /// Get an attribute set by it's id
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getAttributeSet(GetAttributeSetPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetAttributeSetResult> callback = null);
        /// <summary>
        /// Get an attribute set by it's id
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void getAttributeSet(GetAttributeSetPathObject pathParams, Action<GetAttributeSetResult> callback = null);
		/// <summary>
		/// Updates an attribute set by its id, like the overload below, but also takes a dictionary
		/// of extra query parameters. The set to change is named by pathParams and its new content
		/// comes from storeV1AttributeSetModel. The callback defaults to null, so a caller that
		/// leaves it out gets no result or error report from this call.
		/// </summary>
		void putAttributeSetUpdate(StoreV1AttributeSetModel storeV1AttributeSetModel, PutAttributeSetUpdatePathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PutAttributeSetUpdateResult> callback = null);
        /// <summary>
        /// Update an attribute set by it's id
        /// </summary>
        /// <param name="storeV1AttributeSetModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void putAttributeSetUpdate(StoreV1AttributeSetModel storeV1AttributeSetModel, PutAttributeSetUpdatePathObject pathParams, Action<PutAttributeSetUpdateResult> callback = null);
        /// <summary>
        /// Delete an attribute set by it's id
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void deleteAttributeSet(DeleteAttributeSetPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<DeleteAttributeSetResult> callback = null);
        /// <summary>
        /// Delete an attribute set by it's id
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void deleteAttributeSet(DeleteAttributeSetPathObject pathParams, Action<DeleteAttributeSetResult> callback = null);
        /// <summary>
        /// Search attribute sets by name
        /// </summary>
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
        void getAttributeSetSearch(System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetAttributeSetSearchResult> callback = null);
        /// <summary>
        /// Validate by attribute codes given in attribute set
        /// </summary>
        /// <param name="storeV1AttributeSetModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void validateAttributeSet(StoreV1AttributeSetModel storeV1AttributeSetModel, System.Collections.Generic.Dictionary<string, string> queryParams, Action<ValidateAttributeSetResult> callback = null);
        /// <summary>
        /// Validate by attribute codes given in attribute set
        /// </summary>
        /// <param name="storeV1AttributeSetModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
		void validateAttributeSet(StoreV1AttributeSetModel storeV1AttributeSetModel, Action<ValidateAttributeSetResult> callback = null);
        /// <summary>
        /// Add a product by merchant id
        /// </summary>
        /// <param name="storeV1ProductModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void postProductCreate(StoreV1ProductModel storeV1ProductModel, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PostProductCreateResult> callback = null);
        /// <summary>
        /// Add a product by merchant id
        /// </summary>
        /// <param name="storeV1ProductModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
        void postProductCreate(StoreV1ProductModel storeV1ProductModel, Action<PostProductCreateResult> callback = null);
        /// <summary>
        /// Get products by merchant id
        /// </summary>
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
        void getProducts(string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetProductsResult> callback = null);
        /// <summary>
        /// get products by their skus
        /// </summary>
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getProductsBySku(string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetProductsBySkuResult> callback = null);
        /// <summary>
        /// get products by their skus
        /// </summary>
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getProductsBySku(System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetProductsBySkuResult> callback = null);
        /// <summary>
        /// Get a product by it's sku
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getProductBySku(GetProductBySkuPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetProductBySkuResult> callback = null);
        /// <summary>
        /// Get a product by it's sku
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
        void getProductBySku(GetProductBySkuPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetProductBySkuResult> callback = null);
        /// <summary>
        /// Get a product by it's sku
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void getProductBySku(GetProductBySkuPathObject pathParams, Action<GetProductBySkuResult> callback = null);
        /// <summary>
        /// Get a product by it's sku
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
		void getProductBySku(GetProductBySkuPathObject pathParams, string sessionToken, Action<GetProductBySkuResult> callback = null);
        /// <summary>
        /// Update a product by it's sku
        /// </summary>
        /// <param name="storeV1ProductModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void putProductUpdate(StoreV1ProductModel storeV1ProductModel, PutProductUpdatePathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PutProductUpdateResult> callback = null);
        /// <summary>
        /// Update a product by it's sku
        /// </summary>
        /// <param name="storeV1ProductModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void putProductUpdate(StoreV1ProductModel storeV1ProductModel, PutProductUpdatePathObject pathParams, Action<PutProductUpdateResult> callback = null);
        /// <summary>
        /// delete a product by it's sku
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void deleteProduct(DeleteProductPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<DeleteProductResult> callback = null);
        /// <summary>
        /// delete a product by it's sku
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void deleteProduct(DeleteProductPathObject pathParams, Action<DeleteProductResult> callback = null);
        /// <summary>
        /// search products by given limit
        /// </summary>
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getProductSearch(System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetProductSearchResult> callback = null);
        /// <summary>
        /// Validate product with validation rules
        /// </summary>
        /// <param name="storeV1ProductModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void validateProduct(StoreV1ProductModel storeV1ProductModel, System.Collections.Generic.Dictionary<string, string> queryParams, Action<ValidateProductResult> callback = null);
        /// <summary>
        /// Validate product with validation rules
        /// </summary>
        /// <param name="storeV1ProductModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
		void validateProduct(StoreV1ProductModel storeV1ProductModel, Action<ValidateProductResult> callback = null);
        /// <summary>
        /// Search orders (not bound to a user)
        /// </summary>
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getOrderSearch(System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetOrderSearchResult> callback = null);
        /// <summary>
        /// Get an order by it's id (no user needed)
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getOrderById(GetOrderByIdPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetOrderByIdResult> callback = null);
        /// <summary>
        /// Get an order by it's id (no user needed)
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void getOrderById(GetOrderByIdPathObject pathParams, Action<GetOrderByIdResult> callback = null);
        /// <summary>
        /// Start a new order, or add to an incomplete one
        /// </summary>
        /// <param name="storeV1OrderItemRequestModel"></param> Request parameters.
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
        void postStartOrder(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PostStartOrderResult> callback = null);
        /// <summary>
        /// Start a new order, or add to an incomplete one
        /// </summary>
        /// <param name="storeV1OrderItemRequestModel"></param> Request parameters.
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        void postStartOrder(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, string sessionToken, Action<PostStartOrderResult> callback = null);
        /// <summary>
        /// Modify a given order item
        /// </summary>
        /// <param name="storeV1OrderItemRequestModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void putModifyOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutModifyOrderItemPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PutModifyOrderItemResult> callback = null);
        /// <summary>
        /// Modify a given order item
        /// </summary>
        /// <param name="storeV1OrderItemRequestModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
        void putModifyOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutModifyOrderItemPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PutModifyOrderItemResult> callback = null);
        /// <summary>
        /// Modify a given order item
        /// </summary>
        /// <param name="storeV1OrderItemRequestModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        void putModifyOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutModifyOrderItemPathObject pathParams, Action<PutModifyOrderItemResult> callback = null);
        /// <summary>
        /// Modify a given order item
        /// </summary>
        /// <param name="storeV1OrderItemRequestModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        void putModifyOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutModifyOrderItemPathObject pathParams, string sessionToken, Action<PutModifyOrderItemResult> callback = null);
        /// <summary>
        /// Add a given item to the order
        /// </summary>
        /// <param name="storeV1OrderItemRequestModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
        void putAddOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutAddOrderItemPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PutAddOrderItemResult> callback = null);
        /// <summary>
        /// Add a given item to the order
        /// </summary>
        /// <param name="storeV1OrderItemRequestModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        void putAddOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutAddOrderItemPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PutAddOrderItemResult> callback = null);
        /// <summary>
        /// Add a given item to the order
        /// </summary>
        /// <param name="storeV1OrderItemRequestModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        void putAddOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutAddOrderItemPathObject pathParams, Action<PutAddOrderItemResult> callback = null);
        /// <summary>
        /// Add a given item to the order
        /// </summary>
        /// <param name="storeV1OrderItemRequestModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        void putAddOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutAddOrderItemPathObject pathParams, string sessionToken, Action<PutAddOrderItemResult> callback = null);
        /// <summary>
        /// Confirm a given order (second step of built-in checkout flow)
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void postConfirmOrder(PostConfirmOrderPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PostConfirmOrderResult> callback = null);
        /// <summary>
        /// Confirm a given order (second step of built-in checkout flow)
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
		void postConfirmOrder(PostConfirmOrderPathObject pathParams, string sessionToken, Action<PostConfirmOrderResult> callback = null);
        /// <summary>
        /// Retry confirming a given order if confirmation failed
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void postRetryComfirmationOrder(PostRetryComfirmationOrderPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PostRetryComfirmationOrderResult> callback = null);
        /// <summary>
        /// Retry confirming a given order if confirmation failed
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void postRetryComfirmationOrder(PostRetryComfirmationOrderPathObject pathParams, Action<PostRetryComfirmationOrderResult> callback = null);
        /// <summary>
        /// Cancel a given order
        /// </summary>
        /// <param name="storeV1OrderFinishModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
        void postCancelOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCancelOrderPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PostCancelOrderResult> callback = null);
        /// <summary>
        /// Cancel a given order
        /// </summary>
        /// <param name="storeV1OrderFinishModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void postCancelOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCancelOrderPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PostCancelOrderResult> callback = null);
        /// <summary>
        /// Cancel a given order
        /// </summary>
        /// <param name="storeV1OrderFinishModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void postCancelOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCancelOrderPathObject pathParams, Action<PostCancelOrderResult> callback = null);
        /// <summary>
        /// Cancel a given order
        /// </summary>
        /// <param name="storeV1OrderFinishModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
		void postCancelOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCancelOrderPathObject pathParams, string sessionToken, Action<PostCancelOrderResult> callback = null);
        /// <summary>
        /// Verify a given order (last step of built-in checkout flow)
        /// </summary>
        /// <param name="storeV1OrderVerifyModel"></param> Request parameters.
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
        void postVerifyOrder(StoreV1OrderVerifyModel storeV1OrderVerifyModel, string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PostVerifyOrderResult> callback = null);
        /// <summary>
        /// Verify a given order (last step of built-in checkout flow)
        /// </summary>
        /// <param name="storeV1OrderVerifyModel"></param> Request parameters.
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        void postVerifyOrder(StoreV1OrderVerifyModel storeV1OrderVerifyModel, string sessionToken, Action<PostVerifyOrderResult> callback = null);
        /// <summary>
        /// Retry a given order when verification failed
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void postRetryVerificationOrder(PostRetryVerificationOrderPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PostRetryVerificationOrderResult> callback = null);
        /// <summary>
        /// Retry a given order when verification failed
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void postRetryVerificationOrder(PostRetryVerificationOrderPathObject pathParams, Action<PostRetryVerificationOrderResult> callback = null);
        /// <summary>
        /// Refund a given order
        /// </summary>
        /// <param name="storeV1OrderFinishModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void postRefundOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostRefundOrderPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PostRefundOrderResult> callback = null);
        /// <summary>
        /// Refund a given order
        /// </summary>
        /// <param name="storeV1OrderFinishModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void postRefundOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostRefundOrderPathObject pathParams, Action<PostRefundOrderResult> callback = null);
        /// <summary>
        /// Close a given order
        /// </summary>
        /// <param name="storeV1OrderFinishModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void postCloseOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCloseOrderPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PostCloseOrderResult> callback = null);
        /// <summary>
        /// Close a given order
        /// </summary>
        /// <param name="storeV1OrderFinishModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void postCloseOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCloseOrderPathObject pathParams, Action<PostCloseOrderResult> callback = null);
        /// <summary>
        /// Complete a given order
        /// </summary>
        /// <param name="storeV1OrderFinishModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void postCompleteOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCompleteOrderPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PostCompleteOrderResult> callback = null);
        /// <summary>
        /// Complete a given order
        /// </summary>
        /// <param name="storeV1OrderFinishModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void postCompleteOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCompleteOrderPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PostCompleteOrderResult> callback = null);
        /// <summary>
        /// Complete a given order
        /// </summary>
        /// <param name="storeV1OrderFinishModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void postCompleteOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCompleteOrderPathObject pathParams, Action<PostCompleteOrderResult> callback = null);
        /// <summary>
        /// Complete a given order
        /// </summary>
        /// <param name="storeV1OrderFinishModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
		void postCompleteOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCompleteOrderPathObject pathParams, string sessionToken, Action<PostCompleteOrderResult> callback = null);
        /// <summary>
        /// Delete a given item from the given order
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
        void deleteOrderItem(DeleteOrderItemPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<DeleteOrderItemResult> callback = null);
        /// <summary>
        /// Delete a given item from the given order
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
        void deleteOrderItem(DeleteOrderItemPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<DeleteOrderItemResult> callback = null);
        /// <summary>
        /// Delete a given item from the given order
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        void deleteOrderItem(DeleteOrderItemPathObject pathParams, Action<DeleteOrderItemResult> callback = null);
        /// <summary>
        /// Delete a given item from the given order
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        void deleteOrderItem(DeleteOrderItemPathObject pathParams, string sessionToken, Action<DeleteOrderItemResult> callback = null);
        /// <summary>
        /// Delete an order (mainly for admin use only)
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void deleteOrder(DeleteOrderPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<DeleteOrderResult> callback = null);
        /// <summary>
        /// Delete an order (mainly for admin use only)
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void deleteOrder(DeleteOrderPathObject pathParams, Action<DeleteOrderResult> callback = null);
        /// <summary>
        /// Add a new item to inventory
        /// </summary>
        /// <param name="storeV1InventoryItemModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
        void addInventoryItem(StoreV1InventoryItemModel storeV1InventoryItemModel, System.Collections.Generic.Dictionary<string, string> queryParams, Action<AddInventoryItemResult> callback = null);
        /// <summary>
        /// Add a new item to inventory
        /// </summary>
        /// <param name="storeV1InventoryItemModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
		void addInventoryItem(StoreV1InventoryItemModel storeV1InventoryItemModel, Action<AddInventoryItemResult> callback = null);
        /// <summary>
        /// Get the user inventory
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void retrieveInventory(RetrieveInventoryPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<RetrieveInventoryResult> callback = null);
        /// <summary>
        /// Get the user inventory
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void retrieveInventory(RetrieveInventoryPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<RetrieveInventoryResult> callback = null);
        /// <summary>
        /// Get a user inventory by an identity (meant to be used in admin panel)
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getUserInventory(GetUserInventoryPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetUserInventoryResult> callback = null);
        /// <summary>
        /// Update an inventory item
        /// </summary>
        /// <param name="storeV1InventoryItemModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void putInventoryUpdate(StoreV1InventoryItemModel storeV1InventoryItemModel, PutInventoryUpdatePathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<PutInventoryUpdateResult> callback = null);
        /// <summary>
        /// Update an inventory item
        /// </summary>
        /// <param name="storeV1InventoryItemModel"></param> Request parameters.
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void putInventoryUpdate(StoreV1InventoryItemModel storeV1InventoryItemModel, PutInventoryUpdatePathObject pathParams, Action<PutInventoryUpdateResult> callback = null);
        /// <summary>
        /// Search item in user inventory by sku or category key
        /// </summary>
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
        void getInventorySearch(string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetInventorySearchResult> callback = null);
        /// <summary>
        /// Search item in user inventory by sku or category key
        /// </summary>
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void getInventorySearch(System.Collections.Generic.Dictionary<string, string> queryParams, Action<GetInventorySearchResult> callback = null);
        /// <summary>
        /// Consume an item from user inventory
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="sessionToken"></param>Session token.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void consumeInventoryItem(ConsumeInventoryItemPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string, string> queryParams, Action<ConsumeInventoryItemResult> callback = null);
        /// <summary>
        /// Consume an item from user inventory
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void consumeInventoryItem(ConsumeInventoryItemPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<ConsumeInventoryItemResult> callback = null);
        /// <summary>
        /// Adds the given product to user's inventories by sku or category key. If product count is greater than 1, that product is granted even for Unique and NonConsumable products called as passes and sets the first product's quantity as product.quantity.
        /// </summary>
        /// <param name="storeV1RequestGrantModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void grantProducts(StoreV1RequestGrantModel storeV1RequestGrantModel, System.Collections.Generic.Dictionary<string, string> queryParams, Action<GrantProductsResult> callback = null);
        /// <summary>
        /// Adds the given product to user's inventories by sku or category key. If product count is greater than 1, that product is granted even for Unique and NonConsumable products called as passes and sets the first product's quantity as product.quantity.
        /// </summary>
        /// <param name="storeV1RequestGrantModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
		void grantProducts(StoreV1RequestGrantModel storeV1RequestGrantModel, Action<GrantProductsResult> callback = null);
		/// <summary>
		/// Grants several inventory items in one request, one for each sku in the request items,
		/// like the overload below, but also takes a dictionary of extra query parameters. Each
		/// request item gets a matching batch response item that carries its change in count as
		/// quantity and its updated count as newCount. The callback defaults to null, so a caller
		/// that leaves it out sees no per-item results.
		/// </summary>
		void batchGrantProducts(StoreV1BatchGrantModel storeV1BatchGrantModel, System.Collections.Generic.Dictionary<string, string> queryParams, Action<BatchGrantProductsResult> callback = null);
        /// <summary>
        /// Grant multiple inventory items with given sku in the requestItems, called as passes and batchResponseItems corresponding to each requestItem with delta count called as quantity and updated quantity called as newCount
        /// </summary>
        /// <param name="storeV1BatchGrantModel"></param> Request parameters.
        /// <param name="callback"></param> Callback action.
		void batchGrantProducts(StoreV1BatchGrantModel storeV1BatchGrantModel, Action<BatchGrantProductsResult> callback = null);
        /// <summary>
        /// Delete an item in a user's inventory (mainly used for admin use)
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void deleteInventoryItem(DeleteInventoryItemPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<DeleteInventoryItemResult> callback = null);
        /// <summary>
        /// Delete an item in a user's inventory (mainly used for admin use)
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void deleteInventoryItem(DeleteInventoryItemPathObject pathParams, Action<DeleteInventoryItemResult> callback = null);
        /// <summary>
        /// Delete an inventory item by identity
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
        /// <param name="queryParams"></param> Extra containers for additional parameters
		void deleteUserInventory(DeleteUserInventoryPathObject pathParams, System.Collections.Generic.Dictionary<string, string> queryParams, Action<DeleteUserInventoryResult> callback = null);
        /// <summary>
        /// Delete an inventory item by identity
        /// </summary>
        /// <param name="pathParams"></param>Query Path Parameters
        /// <param name="callback"></param> Callback action.
		void deleteUserInventory(DeleteUserInventoryPathObject pathParams, Action<DeleteUserInventoryResult> callback = null);
    }
}
