/*
 * Wraps a Seam store client so game code can list catalog products, run a purchase order through
 * its start and finish steps, cancel an order, look up one product by SKU and read the user's
 * inventory. Every remote call carries the current session token from the authentication service
 * and answers through a callback, which SEAMTools.ProcessResult routes to a success branch or a
 * failure branch; each failure branch logs a handled exception holding the response JSON. Server
 * product models become IStoreProduct values through GetPurchasableProductFromSeamProduct, which
 * the list, single-product and inventory paths share, with inventory items first reshaped into
 * product models. A purchase runs StartOrderAsync to get an order id, then FinishOrderAsync with
 * that id, where virtual orders are confirmed and other orders have their receipt verified.
 */
using Frame.Authentication;
using Frame.Logger;
using Frame.Networking;
using Seam.SDK;
using Seam.SDK.Core;
using Seam.SDK.store;
using Seam.SDK.store.Model;
using Seam.SDK.store.Path;
using Seam.SDK.store.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Frame.Purchases
{
    /// <summary>
    /// Holds no per-request state, so calls may overlap; results arrive only through the callbacks
    /// passed to each method.
    /// </summary>
    public class DefaultStoreService : IStoreService
    {
        /// <summary>
        /// Service name matched against a product's hooks; the first matching hook supplies the
        /// related ids that become the product's promo data.
        /// </summary>
        protected const string SeamPromotionsHookService = "seam-promotion";

        /// <summary>
        /// Built once in the constructor and shared by every request below.
        /// </summary>
        private SeamStore _seamStoreProxy;
        private readonly IAuthenticationService _authenticationService;

        public DefaultStoreService( SeamEnvironment environment, SeamOptions options, IAuthenticationService authenticationService ) 
        {
            // The builder takes the region, stage, endpoint, app id and both secrets from the
            // environment, plus the shared options.
            _seamStoreProxy = SeamStoreClient.Builder().Build( environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, options );

            _authenticationService = authenticationService;
            
            RalteroLog.LogDebug( $"{nameof( DefaultStoreService )}::{nameof( DefaultStoreService )} - StoreService initialized" );
        }

        public void GetStoreProductsByCategoryAsync( string categoryKey, Action< List< IStoreProduct > > callback, Action error )
        {
            // Throws synchronously instead of calling error, so callers must confirm a session
            // first; the order, SKU and inventory methods have no such check and read
            // CurrentSession directly.
            if ( !_authenticationService.HasValidSession() )
            {
                throw new InvalidOperationException( $"Trying to get products without a valid login session. Verify the control flow!" );
            }

            GetCategoriesProductsByKeyPathObject categoryPathObject = new GetCategoriesProductsByKeyPathObject { key = categoryKey };

            // The empty dictionary means no extra query parameters are sent with the request.
            _seamStoreProxy.getCategoriesProductsByKey( categoryPathObject, _authenticationService.CurrentSession.SessionToken, new Dictionary< string, string >(), ( GetCategoriesProductsByKeyResult productsSearchResult ) =>
            {
                SEAMTools.ProcessResult( productsSearchResult,
                    () =>
                    {
                        RalteroLog.LogDebug( $"{nameof( DefaultStoreService )}::{nameof( GetStoreProductsByCategoryAsync )} - Successfully retrieved products for logged in user" );

                        // Conversion runs inside the success branch, so the callback gets one
                        // IStoreProduct per returned model.
                        callback?.Invoke( GetPurchasableProductsFromSeamProducts( productsSearchResult.StoreV1ProductsResponseModel ) );
                    },
                    () =>
                    {
                        RalteroLog.LogError( $"{nameof( DefaultStoreService )}::{nameof( GetStoreProductsByCategoryAsync )} - Fetch request failed. Check response - {productsSearchResult.SeamResponse.Json}" );

                        RalteroLog.LogHandledException( new StoreGetProductsByCategoryException( productsSearchResult.SeamResponse.Json ) );

                        error?.Invoke();
                    } );
            } );
        }

        public void GetStoreProducts( Action< List< IStoreProduct > > callback, Action error )
        {
            if ( !_authenticationService.HasValidSession() )
            {
                throw new InvalidOperationException( $"Trying to get products without a valid login session. Verify the control flow!" );
            }

            // Same flow as the category lookup, but without a category key, so the request covers
            // the whole product list.
            _seamStoreProxy.getProducts( _authenticationService.CurrentSession.SessionToken, new Dictionary< string, string >(), ( GetProductsResult productsSearchResult ) =>
            {
                SEAMTools.ProcessResult( productsSearchResult,
                    () =>
                    {
                        RalteroLog.LogDebug( $"{nameof( DefaultStoreService )}::{nameof( GetStoreProducts )} - Successfully retrieved products for logged in user" );

                        callback?.Invoke( GetPurchasableProductsFromSeamProducts( productsSearchResult.StoreV1ProductsResponseModel ) );
                    },
                    () =>
                    {
                        RalteroLog.LogError( $"{nameof( DefaultStoreService )}::{nameof( GetStoreProducts )} - Fetch request failed. Check response - {productsSearchResult.SeamResponse.Json}" );

                        RalteroLog.LogHandledException( new StoreGetProductsException( productsSearchResult.SeamResponse.Json ) );

                        error?.Invoke();
                    } );
            } );
        }

        public void StartOrderAsync( string sku, string currency, bool isVirtual, Action< string > onCompleted, Action onError )
        {
            // Platform tag sent with the order: "android" or "ios" on those runtimes and "test"
            // anywhere else, such as the editor; isVirtual then overrides all of them, so an
            // Android virtual order sends "seam".
            string platform = "test";
            if ( Application.platform == RuntimePlatform.Android )
            {
                platform = "android";
            }
            else if ( Application.platform == RuntimePlatform.IPhonePlayer )
            {
                platform = "ios";
            }

            if ( isVirtual )
            {
                platform = "seam";
            }

            // Quantity is fixed at 1 and applicationName is Unity's bundle identifier for the
            // running app.
            StoreV1OrderItemRequestModel requestStore = new StoreV1OrderItemRequestModel
                                                        {
                                                            _id = sku,
                                                            applicationName = Application.identifier,
                                                            currency = currency,
                                                            platform = platform,
                                                            quantity = 1
                                                        };

            _seamStoreProxy.postStartOrder( requestStore, _authenticationService.CurrentSession.SessionToken, ( PostStartOrderResult startOrderResult ) =>
            {
                SEAMTools.ProcessResult( startOrderResult,
                    () =>
                    {
                        RalteroLog.LogDebug( $"{nameof( DefaultStoreService )}::{nameof( StartOrderAsync )} - Successfully started order for logged in user" );

                        // The server's order id is handed back; callers pass it later as the id to
                        // FinishOrderAsync or CancelOrderAsync.
                        onCompleted?.Invoke( startOrderResult.StoreV1OrderModel._id );
                    },
                    () =>
                    {
                        RalteroLog.LogError( $"{nameof( DefaultStoreService )}::{nameof( StartOrderAsync )} - Product sku is not found. Check response - {startOrderResult.SeamResponse.Json}" );

                        RalteroLog.LogHandledException( new StoreStartOrderException( startOrderResult.SeamResponse.Json ) );

                        onError?.Invoke();
                    } );
            } );
        }

        public void FinishOrderAsync( string receipt, string id, string currency, bool isVirtual, Action< bool > onCompleted, Action onError )
        {
            // Virtual orders skip receipt verification and are confirmed by id alone, so receipt
            // and currency go unused; a successful confirmation is reported as true.
            if ( isVirtual )
            {
                ConfirmOrderAsync( id, () =>
                                       {
                                           onCompleted?.Invoke( true );
                                       }, onError );

                // Returning here keeps a virtual order from also being sent to verification.
                return;
            }

            // Only non-virtual orders reach this call, so isVirtual is false inside
            // InternalVerifyOrder on this path.
            InternalVerifyOrder( receipt, id, isVirtual, onCompleted, onError );
        }

        /// <summary>
        /// Sends the receipt and order id for server-side verification; success reports true, an
        /// HTTP 409 reports false, and any other failure calls onError.
        /// </summary>
        private void InternalVerifyOrder( string receipt, string id, bool isVirtual, Action< bool > onCompleted, Action onError )
        {
            string tempReceipt = receipt;

            // Base64 has been alraedy done at native plugin for iOS
            if ( Application.platform != RuntimePlatform.IPhonePlayer || isVirtual )
            {
                // Except on iOS, the raw receipt is UTF-8 encoded and then Base64 encoded, so "ab"
                // is sent as "YWI="; a virtual call encodes on iOS too.
                tempReceipt = Convert.ToBase64String( Encoding.UTF8.GetBytes( receipt ) );
            }
            
            // Same platform mapping as StartOrderAsync, so verification names the same store the
            // order was started with.
            string platform = "test";
            if ( Application.platform == RuntimePlatform.Android )
            {
                platform = "android";
            }
            else if ( Application.platform == RuntimePlatform.IPhonePlayer )
            {
                platform = "ios";
            }

            if ( isVirtual )
            {
                platform = "seam";
            }

            // The request body carries the receipt prepared above, the order id and the platform
            // tag.
            StoreV1OrderVerifyModel requestVerify = new StoreV1OrderVerifyModel
                                                    {
                                                        receipt = tempReceipt,
                                                        orderId = id,
                                                        platform = platform
                                                    };

            _seamStoreProxy.postVerifyOrder( requestVerify, _authenticationService.CurrentSession.SessionToken, ( PostVerifyOrderResult verifyOrderResult ) =>
            {
                SEAMTools.ProcessResult( verifyOrderResult,
                    () =>
                    {
                        RalteroLog.LogDebug( $"{nameof( DefaultStoreService )}::{nameof( InternalVerifyOrder )} - Successfully verified order for logged in user" );

                        onCompleted?.Invoke( true );
                    },
                    () =>
                    {
                        // A 409 goes to onCompleted(false) rather than onError, letting callers
                        // tell a finished-but-rejected verification apart from other failures.
                        if ( verifyOrderResult.ResponseStatusCode == 409 ) // Order is already completed
                        {
                            RalteroLog.LogError( $"{nameof( DefaultStoreService )}::{nameof( InternalVerifyOrder )} - The order is not in 'payment pending' state." );

                            onCompleted?.Invoke( false );
                        }
                        else
                        {
                            RalteroLog.LogError( $"{nameof( DefaultStoreService )}::{nameof( InternalVerifyOrder )} - The order is not verified. Check response - {verifyOrderResult.SeamResponse.Json}" );

                            onError?.Invoke();
                        }

                        // Logged for both failure kinds, after the caller's callback has already
                        // run.
                        RalteroLog.LogHandledException( new StoreVerifyOrderException( verifyOrderResult.SeamResponse.Json ) );
                    } );
            } );
        }

        /// <summary>
        /// Confirms an order by id alone, with the id in the request path and no body;
        /// FinishOrderAsync uses it for virtual orders.
        /// </summary>
        private void ConfirmOrderAsync( string id, Action onCompleted, Action onError )
        {
            PostConfirmOrderPathObject postConfirmOrderPathObject = new PostConfirmOrderPathObject { id = id };

            _seamStoreProxy.postConfirmOrder( postConfirmOrderPathObject, _authenticationService.CurrentSession.SessionToken, ( PostConfirmOrderResult confirmOrderResult ) =>
            {
                SEAMTools.ProcessResult( confirmOrderResult,
                    () =>
                    {
                        RalteroLog.LogDebug( $"{nameof( DefaultStoreService )}::{nameof( ConfirmOrderAsync )} - Successfully confirmed order for logged in user" );

                        onCompleted?.Invoke();
                    },
                    () =>
                    {
                        RalteroLog.LogError( $"{nameof( DefaultStoreService )}::{nameof( ConfirmOrderAsync )} - The order is not confirmed. Check response - {confirmOrderResult.SeamResponse.Json}" );

                        RalteroLog.LogHandledException( new StoreConfirmOrderException( confirmOrderResult.SeamResponse.Json ) );

                        onError?.Invoke();
                    } );
            } );
        }

        /// <summary>
        /// The order id goes in the path and the reason in the body; there is no error callback, so
        /// every failure reports onCompleted(false) after logging.
        /// </summary>
        public void CancelOrderAsync( string id, Action< bool > onCompleted, string reason )
        {
            PostCancelOrderPathObject postCancelOrderPathObject = new PostCancelOrderPathObject { id = id };

            StoreV1OrderFinishModel postCancelOrderRequestBody = new StoreV1OrderFinishModel { reason = reason };

            _seamStoreProxy.postCancelOrder( postCancelOrderRequestBody, postCancelOrderPathObject, _authenticationService.CurrentSession.SessionToken, ( PostCancelOrderResult cancelOrderResult ) =>
            {
                SEAMTools.ProcessResult( cancelOrderResult,
                    () =>
                    {
                        RalteroLog.LogDebug( $"{nameof( DefaultStoreService )}::{nameof( CancelOrderAsync )} - Successfully cancelled order for logged in user" );

                        onCompleted?.Invoke( true );
                    },
                    () =>
                    {
                        // The status code chooses only the log text; the outcome is the same false
                        // result for every failure.
                        switch ( cancelOrderResult.ResponseStatusCode )
                        {
                            case 404: // Order is not found
                                RalteroLog.LogError( $"{nameof( DefaultStoreService )}::{nameof( CancelOrderAsync )} - The order is not found." );
                                break;
                            case 409: // Not in expected states
                                RalteroLog.LogError( $"{nameof( DefaultStoreService )}::{nameof( CancelOrderAsync )} - The order is not in 'pending' or 'payment pending' state." );
                                break;
                            default:
                                RalteroLog.LogError( $"{nameof( DefaultStoreService )}::{nameof( CancelOrderAsync )} - The order is not cancelled. Check response - {cancelOrderResult.SeamResponse.Json}" );
                                break;
                        }

                        RalteroLog.LogHandledException( new StoreCancelOrderException( cancelOrderResult.SeamResponse.Json ) );

                        onCompleted?.Invoke( false );
                    } );
            } );
        }

        public void GetProductBySkuAsync( string sku, Action< IStoreProduct > onCompleted, Action< string > onError )
        {
            GetProductBySkuPathObject getProductBySkuPathObject = new GetProductBySkuPathObject { sku = sku };

            _seamStoreProxy.getProductBySku( getProductBySkuPathObject, _authenticationService.CurrentSession.SessionToken,
                ( GetProductBySkuResult productBySkuResult ) =>
                {
                    SEAMTools.ProcessResult( productBySkuResult,
                        () =>
                        {
                            RalteroLog.LogDebug( $"{nameof( DefaultStoreService )}::{nameof( GetProductBySkuAsync )} - Successfully product received for logged in user" );

                            // A single product goes through the same converter as the list
                            // methods.
                            onCompleted?.Invoke( GetPurchasableProductFromSeamProduct( productBySkuResult.StoreV1ProductModel ) );
                        },
                        () =>
                        {
                            RalteroLog.LogError( $"{nameof( DefaultStoreService )}::{nameof( GetProductBySkuAsync )} - The order is not cancelled. Check response - {productBySkuResult.SeamResponse.Json}" );

                            RalteroLog.LogHandledException( new StoreGetProductBySkuException( productBySkuResult.SeamResponse.Json ) );

                            // Passes the server's error message when one was parsed, otherwise
                            // null.
                            onError?.Invoke( productBySkuResult.SeamError?.message );
                        } );
                } );
        }

        /// <summary>
        /// Builds one IStoreProduct per model, in iteration order; an empty response gives an empty
        /// list.
        /// </summary>
        private List< IStoreProduct > GetPurchasableProductsFromSeamProducts( StoreV1ProductsResponseModel seamProducts )
        {
            List< IStoreProduct > purchasableProducts = new List< IStoreProduct >();

            seamProducts.ForEach( e => { purchasableProducts.Add( GetPurchasableProductFromSeamProduct( e ) ); } );

            return purchasableProducts;
        }

        /// <summary>
        /// Virtual so subclasses can build other product types; this version always returns a
        /// VirtualCurrencyProduct.
        /// </summary>
        protected virtual IStoreProduct GetPurchasableProductFromSeamProduct( StoreV1ProductModel seamProduct )
        {
            // Takes the first hook whose service equals the promotions name, compared ordinally;
            // no hooks or no match gives an empty list, so PromoData never receives null.
            var relatedIds = seamProduct._hooks?.FirstOrDefault( hook => string.Equals( hook.service, SeamPromotionsHookService ) )?.relatedIds ?? new List< string >();

            PromoData promo = new PromoData( relatedIds );

            // Balance comes from the original document's attributes under the BalanceAmount key;
            // when _originalDoc or its attributes are null the lookup is null, and Convert.ToInt64
            // turns that into 0.
            VirtualCurrencyOriginalData originalData = new VirtualCurrencyOriginalData( Convert.ToInt64( seamProduct._originalDoc?.attributeSet.attributes?[ VirtualCurrencyProduct.Attributes.BalanceAmount ] ) );

            List< NativeStoreProductId > nativeStoreIds = new List< NativeStoreProductId >();
            // Each store id and store name pair becomes one native id, used to match the product
            // in a platform store.
            foreach ( StoreV1StoreProductIdModel seamStoreProductIdModel in seamProduct.storeIds )
            {
                nativeStoreIds.Add( new NativeStoreProductId( seamStoreProductIdModel.id, seamStoreProductIdModel.store ) );
            }

            // Prices and attributes come from the current model, not from the original document
            // used for the balance.
            return new VirtualCurrencyProduct( seamProduct._id, seamProduct.name, ConvertPrices( seamProduct ), nativeStoreIds, seamProduct.attributeSet.attributes, promo, originalData );
        }

        /// <summary>
        /// Reshapes an inventory item into a product model so inventory can reuse the product
        /// converter: type "SIMPLE", no store ids, and one virtual price of 0 in "chip". _hooks and
        /// _originalDoc are not set here.
        /// </summary>
        protected StoreV1ProductModel GetPurchasableProductFromSeamInventory( StoreV1InventoryItemModel seamInventory )
        {
            StoreV1ProductModel seamProduct = new StoreV1ProductModel
                                              {
                                                  _id = seamInventory.productId,
                                                  type = "SIMPLE",
                                                  name = seamInventory.name,
                                                  attributeSet = seamInventory.attributeSet,
                                                  storeIds = new List< StoreV1StoreProductIdModel >(),
                                                  prices = new List< StoreV1PriceModel >()
                                              };

            StoreV1PriceModel seamProductPrice = new StoreV1PriceModel();
            {
                seamProductPrice.currencyType = ProductPrice.CurrencyType.VIRTUAL.ToString();
                seamProductPrice.amount = 0;
                seamProductPrice.currencyCode = "chip";
            }
            seamProduct.prices.Add( seamProductPrice );

            return seamProduct;
        }

        /// <summary>
        /// Only the exact string "REAL" maps to a real-money price; any other value, such as
        /// "VIRTUAL", "real" or null, becomes VIRTUAL. The order of prices is kept.
        /// </summary>
        protected List< ProductPrice > ConvertPrices( StoreV1ProductModel seamProduct )
        {
            List< ProductPrice > productPrices = new List< ProductPrice >();

            foreach ( StoreV1PriceModel seamPrice in seamProduct.prices )
            {
                productPrices.Add(
                    new ProductPrice(
                        seamPrice.currencyType == "REAL" ? ProductPrice.CurrencyType.REAL : ProductPrice.CurrencyType.VIRTUAL,
                        seamPrice.currencyCode,
                        seamPrice.amount ) );
            }

            return productPrices;
        }

        /// <summary>
        /// queryParams are forwarded unchanged as the search query.
        /// </summary>
        public void GetInventory( Dictionary< string, string > queryParams, Action< List< IStoreProduct > > successCallback, Action errorCallback )
        {
            _seamStoreProxy.getInventorySearch( _authenticationService.CurrentSession.SessionToken, queryParams,
                ( GetInventorySearchResult getInventoryResult ) =>
                {
                    SEAMTools.ProcessResult( getInventoryResult,
                        () =>
                        {
                            var inventory = new List< IStoreProduct >();
                            // Two steps per item: inventory item to synthetic product model, then
                            // that model to an IStoreProduct.
                            getInventoryResult.StoreV1InventorySearchModel.data.ForEach( item => { inventory.Add( GetPurchasableProductFromSeamProduct( GetPurchasableProductFromSeamInventory( item ) ) ); } );

                            RalteroLog.LogDebug( $"{nameof( DefaultStoreService )}::{nameof( GetInventory )} - Successfully gotten user inventory" );

                            successCallback?.Invoke( inventory );
                        },
                        () =>
                        {
                            RalteroLog.LogError( $"{nameof( DefaultStoreService )}::{nameof( GetInventory )} - Error getting user inventory. Check response - {getInventoryResult.SeamResponse.Json}" );

                            RalteroLog.LogHandledException( new StoreGetInventoryException( getInventoryResult.SeamResponse.Json ) );

                            errorCallback?.Invoke();
                        } );
                } );
        }
    }
}
