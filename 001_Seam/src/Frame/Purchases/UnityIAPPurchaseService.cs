/*
 * Sells catalog products through Unity IAP and runs each purchase through a server order that is
 * started, finished or cancelled. Setup fetches the catalog, registers every product as a
 * consumable under its native store ids, then initializes Unity Purchasing, and either
 * OnInitialized or OnInitializeFailed runs the setup callback once. PurchaseItem opens a server
 * order and then either hands real-money items to the platform store, which answers through
 * ProcessPurchase or OnPurchaseFailed, or finishes virtual-priced items on the server directly.
 * The callbacks share the current order id, the latest status callback and the list of store
 * purchases still awaiting confirmation, so only one purchase is tracked at a time. Each step is
 * reported as a PurchaseStatusInfo to both the per-call callback and the PurchaseStatusChanged
 * event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Frame.Analytics;
using Frame.Balance;
using Frame.Logger;
using UnityEngine;
using UnityEngine.Purchasing;
using Zenject;

namespace Frame.Purchases
{
    public class UnityIAPPurchaseService : IStoreListener, IPurchaseService
    {
        public event Action<PurchaseServiceStatus> StatusChanged;
        public event Action<PurchaseStatusInfo> PurchaseStatusChanged;
        /// <summary>
        /// Per-purchase listener: Setup stores a default, and each PurchaseItem call replaces it,
        /// so only the most recent caller receives later updates, including updates from store
        /// callbacks that arrive after another purchase has started.
        /// </summary>
        event Action<PurchaseStatusInfo> _purchaseStatusCallback;
        /// <summary>
        /// Keys are the native id joined to its store name, so one id may appear in several stores,
        /// but a repeat within the same store is skipped and logged.
        /// </summary>
        private readonly HashSet<string> _addedNativeStoreIds = new HashSet<string>();
        private IStoreController _storeController;
        private IAppleExtensions _appleExtensions;
        private IAppleConfiguration _appleConfiguration;
        private ConfigurationBuilder _storeBuilder;
        /// <summary>
        /// Set on every PurchaseItem call; when true, ValidateRealPricedPurchase drops the pending
        /// event without calling the server or confirming the transaction in Unity.
        /// </summary>
        private bool _skipReceiptVerification;
        private PurchaseServiceStatus _status;
        /// <summary>
        /// Set when StartOrderAsync returns an id and cleared after a verified completion; every
        /// status info built in between carries it.
        /// </summary>
        private string _currentOrderID;
        private IStoreService _storeService;
        private IBalanceService _balanceService;
        private SignalBus _bus;
        private List<IStoreProduct> _storeProducts;
        /// <summary>
        /// Store purchase events returned to Unity as Pending and not yet verified; PurchaseItem
        /// replays a matching one instead of charging again.
        /// </summary>
        private List<PurchaseEventArgs> _pendingPurchases;
        /// <summary>
        /// Called exactly once by whichever initialization callback arrives first, then cleared so
        /// a later callback cannot repeat it.
        /// </summary>
        private Action _setupCompletedCallback;
        public const string ProductIdFormat = "ProductId: {0} ";
        public const string OrderStartedFormat = "Order started, ProductId: {0} OrderId: {1}";
        public const string PurchaseProcessing = "Purchasing Processing";
        /// <summary>
        /// True only after OnInitialized; a failed initialization leaves it false, so Setup can run
        /// the whole configuration again.
        /// </summary>
        private bool _initialized;

        public UnityIAPPurchaseService(IStoreService storeService, IBalanceService balanceService, SignalBus bus)
        {
            _storeService = storeService;
            _balanceService = balanceService;
            _bus = bus;
            _pendingPurchases = new List<PurchaseEventArgs>();
        }

        public void Setup(Action OnCompletedCallback, Action<PurchaseStatusInfo> DefaultPendingPurchaseCallback)
        {
            // A repeat Setup after success only reports completion; it does not refetch the
            // catalog or replace the default status callback.
            if (_initialized)
            {
                OnCompletedCallback?.Invoke();
                return;
            }

            _setupCompletedCallback = OnCompletedCallback;
            _purchaseStatusCallback = DefaultPendingPurchaseCallback;
            _storeBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Configuration waits for the catalog; the failure branch goes through
            // OnInitializeFailed so the setup callback still fires and Status becomes
            // NotAvailable.
            _storeService.GetStoreProducts((products) =>
            {
                _storeProducts = products;
                AddProducts(_storeProducts);
                EndConfiguration();
            }, () =>
            {
                RalteroLog.LogHandledException(new ProductsFetchFailedException(
                    new Exception("Unable to get full product catalog")));
                OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            });
        }

        private void AddProducts(List<IStoreProduct> catalogProducts)
        {
            foreach (var product in catalogProducts)
            {
                // One IDs set per catalog product; the product's Sku becomes the Unity product id
                // and the native ids map it to each store.
                IDs ids = new IDs();
                foreach (var nativeStoreProductId in product.StoreIds)
                {
                    // For example, Id "a" with store "X" gives the key "aX", which no longer
                    // collides with Id "a" in store "Y".
                    string nativeStoreId = nativeStoreProductId.Id + nativeStoreProductId.NativeStore;
                    if (!_addedNativeStoreIds.Contains(nativeStoreId))
                    {
                        ids.Add(nativeStoreProductId.Id, nativeStoreProductId.NativeStore);
                        _addedNativeStoreIds.Add(nativeStoreId);
                    }
                    else
                    {
                        RalteroLog.LogWarning(
                            $"There is a repeated sku in the native store. Sku: {nativeStoreProductId.Id} NativeStore: {nativeStoreProductId.NativeStore}");
                    }
                }

                // Every product is added as Consumable, even when all of its native ids were
                // skipped as repeats.
                _storeBuilder.AddProduct(product.Sku, ProductType.Consumable, ids);
            }
        }

        private void EndConfiguration()
        {
            // The Apple configuration is fetched only on iPhone, which is also the only platform
            // where DoPurchase reads it.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                _appleConfiguration = _storeBuilder.Configure<IAppleConfiguration>();
            }

            // Unity answers asynchronously by calling OnInitialized or OnInitializeFailed on this
            // listener.
            UnityPurchasing.Initialize(this, _storeBuilder);
        }

        /// <summary>
        /// Also reached when the catalog fetch fails; afterwards Status is NotAvailable, so
        /// real-money PurchaseItem calls stop with "Store is not ready".
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            RalteroLog.LogError(string.Format("OnInitializeFailed: {0}", error));
            _bus.Fire(new PurchaseSetupFailedSignal() { Error = error.ToString() });
            RalteroLog.LogHandledException(new PurchaseServiceInitFailedException());
            Status = PurchaseServiceStatus.NotAvailable;
            _storeController = null;
            _appleExtensions = null;
            _initialized = false;
            _setupCompletedCallback?.Invoke();
            _setupCompletedCallback = null;
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _storeController = controller;
            _appleExtensions = extensions.GetExtension<IAppleExtensions>();
            RalteroLog.LogDebug("OnInitialized");
            Status = PurchaseServiceStatus.Ready;
            _initialized = true;
            _setupCompletedCallback?.Invoke();
            _setupCompletedCallback = null;
        }

        /// <summary>
        /// The setter raises StatusChanged only when the value actually changes, so setting Ready
        /// again after a purchase is silent.
        /// </summary>
        public PurchaseServiceStatus Status
        {
            get { return _status; }
            private set
            {
                if (value != _status)
                {
                    _status = value;
                    StatusChanged?.Invoke(_status);
                }
            }
        }

        public void PurchaseItem(IStoreProduct product, Action<PurchaseStatusInfo> statusCallback,
            bool skipReceiptVerification = false)
        {
            // Virtual-priced items skip the readiness check because they never reach the platform
            // store.
            bool isVirtualCurrency = product.Price.currencyType == ProductPrice.CurrencyType.VIRTUAL;
            // The callback is replaced before the readiness check, so even the "not ready" error
            // goes to this caller.
            _purchaseStatusCallback = statusCallback;
            _skipReceiptVerification = skipReceiptVerification;
            if (Status != PurchaseServiceStatus.Ready && !isVirtualCurrency)
            {
                SendPurchaseError(product.Sku, "Store is not ready");
                return;
            }

            RalteroLog.BeginUserFlow(PurchasesCrashAnalyticsFlow.PURCHASING);
            RalteroLog.LeaveBreadcrumbTrail(ProductIdFormat, args: new object[] { product.Sku });

            // A pending event for the same sku means the store already delivered this product
            // without server verification, so it is verified again rather than bought twice.
            var purchaseEvent = _pendingPurchases.FirstOrDefault(t => t.purchasedProduct.definition.id == product.Sku);

            if (purchaseEvent == null)
            {
                DoPurchase(product, isVirtualCurrency);
            }
            else
            {
                _pendingPurchases.Remove(purchaseEvent);
                ProcessPurchase(purchaseEvent);
            }
        }

        private void DoPurchase(IStoreProduct product, bool isVirtualCurrency)
        {
            // On iPhone a real-money purchase is refused when the device reports that payments are
            // disabled.
            if (Application.platform == RuntimePlatform.IPhonePlayer &&
                !isVirtualCurrency &&
                !_appleConfiguration.canMakePayments)
            {
                SendPurchaseError(product.Sku, "User cannot make payments");
                return;
            }

            // Null when the store controller is missing or the sku is unknown to Unity.
            Product unityProduct = _storeController?.products.WithID(product.Sku);
            // The property pattern matches only a non-null product whose availableToPurchase is
            // true; virtual items need no Unity product at all.
            if (isVirtualCurrency || (unityProduct is { availableToPurchase: true }))
            {
                RalteroLog.LeaveBreadcrumbTrail("Available, ProductId: {0} ", args: new object[] { product.Sku });
                PurchaseStatusInfo purchaseStatusInfo = new PurchaseStatusInfo(PurchaseStatus.Started, "", "", "", "", "", 0, product);
                _purchaseStatusCallback?.Invoke(purchaseStatusInfo);
                PurchaseStatusChanged?.Invoke(purchaseStatusInfo);

                // The server order must exist before the store purchase, because ProcessPurchase
                // and the validation callbacks read its id from _currentOrderID.
                _storeService.StartOrderAsync(product.Sku, product.Price.currencyCode, isVirtualCurrency, orderId =>
                {
                    RalteroLog.LeaveBreadcrumbTrail(OrderStartedFormat, args: new object[] { product.Sku, orderId });
                    PurchaseStatusInfo purchaseInfo = new PurchaseStatusInfo(PurchaseStatus.Pending, "", orderId, "", "", "", 0, product);
                    _purchaseStatusCallback?.Invoke(purchaseInfo);
                    PurchaseStatusChanged?.Invoke(purchaseInfo);

                    _currentOrderID = orderId;
                    if (isVirtualCurrency)
                    {
                        ValidateVirtualPricedPurchase(product);
                    }
                    else
                    {
                        // Unity later calls ProcessPurchase on success or OnPurchaseFailed on
                        // failure.
                        _storeController.InitiatePurchase(unityProduct);
                    }
                }, () => { SendPurchaseError(product.Sku, "Start order failed"); });
            }
            else
            {
                SendPurchaseError(product.Sku, "Product does not exists");
            }
        }

        /// <summary>
        /// Virtual purchases have no store transaction: this reports Pending with the current order
        /// id and goes straight to server finishing.
        /// </summary>
        private void ValidateVirtualPricedPurchase(IStoreProduct product)
        {
            RalteroLog.LogDebug("PurchaseProcessingResult: {0}", product.Sku);
            PurchaseStatusInfo purchaseStatusInfo = new PurchaseStatusInfo(PurchaseStatus.Pending, "", _currentOrderID, "", "", "", 0, product);
            _purchaseStatusCallback?.Invoke(purchaseStatusInfo);
            PurchaseStatusChanged?.Invoke(purchaseStatusInfo);
            PerformServerVirtualValidation(product);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            RalteroLog.LeaveBreadcrumbTrail($"{PurchaseProcessing} {e.purchasedProduct.definition.id}");
            // On iPhone the receipt comes from the Apple extension; elsewhere the product's own
            // receipt is used.
            var receipt = Application.platform == RuntimePlatform.IPhonePlayer
                ? _appleExtensions.GetTransactionReceiptForProduct(e.purchasedProduct)
                : e.purchasedProduct.receipt;
            RalteroLog.LogDebug("PurchaseProcessingResult: {0}", receipt);
            // Null when the sku is not in the catalog; the status info then carries no product.
            var storeProduct = _storeProducts.FirstOrDefault(t => t.Sku == e.purchasedProduct.definition.id);
            PurchaseStatusInfo purchaseStatusInfo = new PurchaseStatusInfo(PurchaseStatus.Pending, "", _currentOrderID, e.purchasedProduct.transactionID, receipt, "", 0, storeProduct);
                
            _purchaseStatusCallback?.Invoke(purchaseStatusInfo);
            PurchaseStatusChanged?.Invoke(purchaseStatusInfo);
            // Added before validation and removed on verified success or on the skip path; after a
            // failed verification it stays, so the next PurchaseItem for that sku retries it.
            _pendingPurchases.Add(e);
            ValidateRealPricedPurchase(e.purchasedProduct, receipt, e.purchasedProduct.transactionID);
            // Pending keeps the transaction open in Unity until ConfirmPendingPurchase is called
            // after server verification.
            return PurchaseProcessingResult.Pending;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            // User cancellation is reported as Cancelled, each other listed reason as Error, and
            // any reason not listed here produces no status at all.
            switch (reason)
            {
                case PurchaseFailureReason.UserCancelled:
                    CancelPurchase(product, reason);
                    RalteroLog.LeaveBreadcrumbTrail(ProductIdFormat, args: new object[] { product.definition.id });
                    RalteroLog.CancelUserFlow(PurchasesCrashAnalyticsFlow.PURCHASING);
                    var storeProduct = _storeProducts.FirstOrDefault(t => t.Sku == product.definition.id);
                    PurchaseStatusInfo purchaseStatusInfo = new PurchaseStatusInfo(PurchaseStatus.Cancelled, "", _currentOrderID, "", "", "", 0, storeProduct);
                    _purchaseStatusCallback?.Invoke(purchaseStatusInfo);
                    PurchaseStatusChanged?.Invoke(purchaseStatusInfo);
                    break;
                case PurchaseFailureReason.DuplicateTransaction:
                case PurchaseFailureReason.PaymentDeclined:
                case PurchaseFailureReason.PurchasingUnavailable:
                case PurchaseFailureReason.ProductUnavailable:
                case PurchaseFailureReason.ExistingPurchasePending:
                case PurchaseFailureReason.SignatureInvalid:
                case PurchaseFailureReason.Unknown:
                    CancelPurchase(product, reason);
                    SendPurchaseError(product.definition.id, reason.ToString());
                    RalteroLog.LogDebug("OnPurchaseFailed: " + product.definition.id + " " + reason);
                    break;
            }
        }

        private void PerformServerValidation(Product product, string receipt, string transactionID)
        {
            // The false flag marks a real-money order; the currency code comes from the store's
            // product metadata, not from the catalog price.
            _storeService.FinishOrderAsync(receipt, _currentOrderID, product.metadata.isoCurrencyCode, false,
                verified =>
                {
                    if (verified)
                    {
                        RalteroLog.LeaveBreadcrumbTrail(ProductIdFormat, args: new object[] { product.definition.id });
                        RalteroLog.EndUserFlow(PurchasesCrashAnalyticsFlow.PURCHASING);
                        // Confirming closes the transaction in Unity; until then it stays pending
                        // in the store.
                        _storeController.ConfirmPendingPurchase(product);
                        Status = PurchaseServiceStatus.Ready;
                        var storeProduct = _storeProducts.FirstOrDefault(t => t.Sku == product.definition.id);
                        // The store's localized price is a decimal and is cast to double for the
                        // status info.
                        PurchaseStatusInfo purchaseStatusInfo = new PurchaseStatusInfo(PurchaseStatus.Completed, "", _currentOrderID, transactionID, receipt, product.metadata.isoCurrencyCode, (double)product.metadata.localizedPrice, storeProduct);
                        _purchaseStatusCallback?.Invoke(purchaseStatusInfo);
                        PurchaseStatusChanged?.Invoke(purchaseStatusInfo);
                        
                        // Only when no order id is current and the matching catalog entry is a
                        // VirtualCurrencyProduct is its balance type reloaded; the loop stops at
                        // the first sku match.
                        if (_currentOrderID == null)
                        {
                            foreach (IStoreProduct iStoreProduct in _storeProducts)
                            {
                                if (iStoreProduct.Sku == product.definition.id)
                                {
                                    if (iStoreProduct is VirtualCurrencyProduct virtualCurrencyProduct)
                                    {
                                        _balanceService.LoadBalanceAsync(virtualCurrencyProduct.BalanceType);
                                    }

                                    break;
                                }
                            }
                        }

                        // Cleared only after the Completed info is built, so that info still
                        // carries the order id.
                        _currentOrderID = null;
                        // Removes only the first pending event with this sku; any further events
                        // for the same sku remain.
                        var purchaseEvent =
                            _pendingPurchases.FirstOrDefault(t => t.purchasedProduct.definition.id == product.definition.id);
                        if (purchaseEvent != null)
                        {
                            _pendingPurchases.Remove(purchaseEvent);
                        }
                    }
                    else
                    {
                        // A false verification and a failed request produce the same error, and
                        // both leave the pending event and the order id in place.
                        SendPurchaseError(product.definition.id, "Order verification failed");
                    }
                },
                () => { SendPurchaseError(product.definition.id, "Order verification failed"); });
        }

        private void PerformServerVirtualValidation(IStoreProduct product)
        {
            // A fixed JSON body is sent as the receipt, with the virtual flag set and the currency
            // taken from the catalog price.
            _storeService.FinishOrderAsync("{\"result\":\"ok\"}", _currentOrderID, product.Price.currencyCode,
                true, // virtual currency 
                verified =>
                {
                    if (verified)
                    {
                        RalteroLog.LeaveBreadcrumbTrail(ProductIdFormat, args: new object[] { product.Sku });
                        RalteroLog.EndUserFlow(PurchasesCrashAnalyticsFlow.PURCHASING);
                        // Amount and currency come from the catalog price, since there is no store
                        // metadata for virtual items.
                        PurchaseStatusInfo purchaseStatusInfo = new PurchaseStatusInfo(PurchaseStatus.Completed, "",
                            _currentOrderID, "", "", product.Price.currencyCode, product.Price.amount, product);
                        _purchaseStatusCallback?.Invoke(purchaseStatusInfo);
                        PurchaseStatusChanged?.Invoke(purchaseStatusInfo);
                        _currentOrderID = null;
                        var purchaseEvent =
                            _pendingPurchases.FirstOrDefault(t => t.purchasedProduct.definition.id == product.Sku);
                        if (purchaseEvent != null)
                        {
                            _pendingPurchases.Remove(purchaseEvent);
                        }
                    }
                    else
                    {
                        SendPurchaseError(product.Sku, "Order verification failed");
                    }
                },
                () => { SendPurchaseError(product.Sku, "Order verification failed"); });
        }

        private void PerformServerCancellation(Product product, PurchaseFailureReason reason)
        {
            // With no order id nothing is sent to the server and no error is reported.
            if (_currentOrderID != null)
            {
                _storeService.CancelOrderAsync(_currentOrderID,
                    cancelled =>
                    {
                        RalteroLog.LeaveBreadcrumbTrail(ProductIdFormat, args: new object[] { product.definition.id });
                        // Only a failed cancellation is reported; a successful one emits no
                        // status.
                        if (!cancelled)
                        {
                            SendPurchaseError(product.definition.id, "Order cancellation failed");
                        }
                    }, reason.ToString());
            }
        }

        private void ValidateRealPricedPurchase(Product product, string receipt, string transactionId)
        {
            // The skip path emits no Completed status and does not confirm the transaction in
            // Unity; it only drops the pending event, clears the order id and ends the flow.
            if (!_skipReceiptVerification)
            {
                RalteroLog.LeaveBreadcrumbTrail(ProductIdFormat, args: new object[] { product.definition.id });
                PerformServerValidation(product, receipt, transactionId);
            }
            else
            {
                var purchaseEvent =
                    _pendingPurchases.FirstOrDefault(t => t.purchasedProduct.definition.id == product.definition.id);
                if (purchaseEvent != null)
                {
                    _pendingPurchases.Remove(purchaseEvent);
                }

                _currentOrderID = null;
                RalteroLog.EndUserFlow(PurchasesCrashAnalyticsFlow.PURCHASING);
            }
        }

        private void CancelPurchase(Product product, PurchaseFailureReason reason)
        {
            RalteroLog.LeaveBreadcrumbTrail(ProductIdFormat, args: new object[] { product.definition.id });
            PerformServerCancellation(product, reason);
        }

        private void SendPurchaseError(string productID, string errorCause)
        {
            // Null-conditional because errors can be raised before the catalog has loaded, when
            // the product is then null.
            var storeProduct = _storeProducts?.FirstOrDefault(t => t.Sku == productID);
            PurchaseStatusInfo purchaseStatusInfo = new PurchaseStatusInfo(PurchaseStatus.Error, errorCause,
                _currentOrderID, "", "", "", 0, storeProduct);
            _purchaseStatusCallback?.Invoke(purchaseStatusInfo);
            PurchaseStatusChanged?.Invoke(purchaseStatusInfo);
            RalteroLog.LogError("Purchase Error: " + errorCause);
            RalteroLog.LogHandledException(new PurchaseFailedException(errorCause, productID));
            // Each error also marks the purchasing analytics flow as failed.
            RalteroLog.FailUserFlow(PurchasesCrashAnalyticsFlow.PURCHASING);
        }
        
        /// <summary>
        /// Returns the live list, so callers see later additions and removals.
        /// </summary>
        public List<PurchaseEventArgs> PendingPurchases => _pendingPurchases;

        /// <summary>
        /// Empties only the local list; the related transactions stay pending in Unity because
        /// nothing confirms them here.
        /// </summary>
        public void CleanPendingPurchases()
        {
            _pendingPurchases.Clear();
        }

        public IStoreController StoreController => _storeController;
    }
}
