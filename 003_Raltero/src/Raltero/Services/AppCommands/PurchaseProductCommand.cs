/*
 * Runs a purchase of one product by SKU and reports its outcome. Execute stores the signal and
 * shows a spinner, then the store service returns the product to ProductReceived or an error to
 * ProductRetrieveError. ProductReceived rejects products priced in tokens or medallions that the
 * balance cannot cover. Otherwise it fires a begin signal and hands the product to the purchase
 * service, whose status updates arrive in OnPurchaseStatusChanged. Each ending path fires a
 * matching command signal on the bus, hides the spinner and calls the completion callback. A
 * completed purchase also plays currency effects and reloads balances.
 */
using System;
using Frame.Balance;
using Frame.Purchases;
using Zenject;
using Frame.ScreenManagement;
using Frame.Logger;
using Raltero.Modules.Analytics;
using Raltero.Modules.FX;
using Raltero.Modules.Purchases;
using Raltero.Modules.Rewards;
using Raltero.Services.DeepLinks;
using UnityEngine;

namespace Raltero.Services.AppCommands
{
    public class PurchaseProductSignal
    {
        public readonly string ProductSKU;
        public readonly Action OnCompletedCallback;
        /// <summary>
        /// Where the purchase was started from. It is copied, along with SourceName and CampaignId,
        /// into every command signal this command fires.
        /// </summary>
        public readonly DeepLinkSource SingalSource;
        public readonly string SourceName;
        public readonly int CampaignId;

        public PurchaseProductSignal(string productSKU, Action onCompletedCallback, DeepLinkSource source, string sourceName, int campaignId)
        {
            ProductSKU = productSKU;
            OnCompletedCallback = onCompletedCallback;
            SingalSource = source;
            SourceName = sourceName;
            CampaignId = campaignId;
        }
    }

    public class PurchaseProductCommand
    {
        private readonly IStoreService _storeService;
        private readonly IPurchaseService _purchaseService;
        private readonly IBalanceService _balanceService;
        private readonly IScreenManager _screenManager;
        private readonly IPopupService _popupService;
        private readonly SignalBus _bus;
        private readonly IBalanceModel _balanceModel;
        private readonly IVFXService _fxService;
        /// <summary>
        /// Set just before the purchase starts. It is read later for the breadcrumb and to choose
        /// which rewards to show.
        /// </summary>
        private IStoreProduct _fetchedProduct;
        /// <summary>
        /// Held between the asynchronous callbacks, so one instance follows one purchase at a time,
        /// and a new Execute replaces it.
        /// </summary>
        private PurchaseProductSignal _signal;

        public PurchaseProductCommand(IStoreService storeService, IPurchaseService purchaseService,
            IBalanceService balanceService, IScreenManager screenManager, IPopupService popupService, SignalBus bus,
            IBalanceModel balanceModel, IVFXService fxService)
        {
            _storeService = storeService;
            _purchaseService = purchaseService;
            _balanceService = balanceService;
            _screenManager = screenManager;
            _popupService = popupService;
            _bus = bus;
            _balanceModel = balanceModel;
            _fxService = fxService;
        }

        public void Execute(PurchaseProductSignal signal)
        {
            RalteroLog.LeaveBreadcrumbTrail();

            _signal = signal;

            // Each ending path below hides the spinner. Purchase statuses other than Completed,
            // Cancelled and Error leave it shown.
            _screenManager.ShowSpinner();
            _storeService.GetProductBySkuAsync(signal.ProductSKU, ProductReceived, ProductRetrieveError);
        }

        private void ProductReceived(IStoreProduct product)
        {
            // Only products priced in these two currency codes are checked against the local
            // balance. Other prices go straight to the store purchase.
            if (string.Equals(product.Price.currencyCode, "token") ||
                string.Equals(product.Price.currencyCode, "medallion"))
            {
                // Example: a price of 500 token against a balance of 300 fails here, shows "You
                // don't have enough tokens." and ends without firing any purchase signal.
                if (product.Price.amount > (_balanceModel.GetBalance(product.Price.currencyCode)))
                {
                    var code = product.Price.currencyCode;

                    // Only "token" gets a plural s; "medallion" is shown unchanged.
                    var productCurrency = code == "token" ? $"{code}s" : code;
                    ShowErrorPopup($"You don't have enough {productCurrency}.");
                    _screenManager.HideSpinner();
                    _signal.OnCompletedCallback?.Invoke();
                    return;
                }
            }

            _fetchedProduct = product;
            _bus.Fire(new PurchaseCommandBeginSignal
            {
                Source = _signal.SingalSource,
                ButtonName = _signal.SourceName,
                CampaignId = _signal.CampaignId,
                PurchaseSignal = new PurchaseBeginSignal
                {
                    Product = product
                }
            });

            _purchaseService.PurchaseItem(product, OnPurchaseStatusChanged);
        }

        private void ProductRetrieveError(string error)
        {
            // No PurchaseCommandBeginSignal was fired on this path, so listeners receive a fail
            // without a preceding begin.
            _bus.Fire(new PurchaseCommandFailSignal
            {
                Source = _signal.SingalSource,
                ButtonName = _signal.SourceName,
                CampaignId = _signal.CampaignId,
                PurchaseSignal = new PurchaseFailSignal
                {
                    ErrorDescription = error
                }
            });

            ShowErrorPopup("Product not found.");
            _screenManager.HideSpinner();
            _signal.OnCompletedCallback?.Invoke();
        }

        private void OnPurchaseStatusChanged(PurchaseStatusInfo statusInfo)
        {
            // Reads _fetchedProduct, which ProductReceived sets before calling PurchaseItem.
            RalteroLog.LeaveBreadcrumbTrail(_fetchedProduct.Sku + " " + statusInfo.PurchaseStatus);

            // Any other status is ignored, which leaves the spinner up and the completion callback
            // pending.
            switch (statusInfo.PurchaseStatus)
            {
                case PurchaseStatus.Completed:
                    _screenManager.HideSpinner();
                    OnPurchaseCompleted(statusInfo.NativeStoreTransactionID);
                    break;
                case PurchaseStatus.Cancelled:
                    _screenManager.HideSpinner();
                    OnPurchaseCancelled();
                    break;
                case PurchaseStatus.Error:
                    _screenManager.HideSpinner();
                    OnPurchaseError(statusInfo.Message);
                    break;
            }
        }

        private void OnPurchaseCompleted(string transactionId)
        {
            // Shared by both dialog callbacks below. The second one fills in TokensGained or
            // MedallionsGained on this same object, so the complete signal carries those amounts
            // only if that callback has run before the first one fires it.
            var purchaseSignal = new PurchaseSuccessSignal
            {
                TransactionId = transactionId
            };

            // When _fetchedProduct is null, no dialog is shown and the completion callback is
            // never called.
            if (_fetchedProduct != null)
            {
                // The first callback fires the complete signal and ends the command. The second
                // plays effects and reloads balances according to the product's runtime type.
                _popupService.ShowMessageDialog("Thank you!", "Your purchase is ready!", "OK", () =>
                {
                    _bus.Fire(new PurchaseCommandCompleteSignal
                    {
                        Source = _signal.SingalSource,
                        ButtonName = _signal.SourceName,
                        CampaignId = _signal.CampaignId,
                        PurchaseSignal = purchaseSignal
                    });
                    _signal.OnCompletedCallback?.Invoke();
                }, () =>
                {
                    // Pattern matching on the runtime type picks how rewards are handled. Every
                    // effect uses the same viewport point (0, 0.5).
                    switch (_fetchedProduct)
                    {
                        case VirtualCurrencyProduct virtualCurrencyProduct:
                            // Any balance type other than "token" is treated as medallions.
                            if (virtualCurrencyProduct.BalanceType == "token")
                            {
                                _fxService.RequestViewportRelativeVFX(new Vector2(0, 0.5f), VFXType.Tokens);
                                purchaseSignal.TokensGained = virtualCurrencyProduct.BalanceAmount;
                            }
                            else
                            {
                                _fxService.RequestViewportRelativeVFX(new Vector2(0, 0.5f), VFXType.Medallions);
                                purchaseSignal.MedallionsGained = virtualCurrencyProduct.BalanceAmount;
                            }

                            _balanceService.LoadBalanceAsync(virtualCurrencyProduct.BalanceType);
                            break;
                        case BundleProduct bundleProduct:
                            // Example: a token bundle with BalanceAmount 1000 and Medallions 5
                            // sets TokensGained 1000 and MedallionsGained 5. It plays both effects
                            // and reloads the "medallion" balance here and the "token" balance
                            // below.
                            if (bundleProduct.BalanceType == "token")
                            {
                                _fxService.RequestViewportRelativeVFX(new Vector2(0, 0.5f), VFXType.Tokens);
                                purchaseSignal.TokensGained = bundleProduct.BalanceAmount;
                                purchaseSignal.MedallionsGained = bundleProduct.Medallions;
                                if (bundleProduct.Medallions > 0)
                                {
                                    _fxService.RequestViewportRelativeVFX(new Vector2(0, 0.5f), VFXType.Medallions);
                                    _balanceService.LoadBalanceAsync("medallion");
                                }
                            }
                            else
                            {
                                _fxService.RequestViewportRelativeVFX(new Vector2(0, 0.5f), VFXType.Medallions);
                                purchaseSignal.MedallionsGained = bundleProduct.BalanceAmount;
                            }

                            _balanceService.LoadBalanceAsync(bundleProduct.BalanceType);
                            break;
                        case GrandBalanceRewardProduct grandBalanceRewardProduct:
                            // This default is replaced in both known cases. An unknown balance
                            // type returns before any effect or reload.
                            var fxType = VFXType.Tokens;
                            switch (grandBalanceRewardProduct.BalanceType)
                            {
                                case "token":
                                    fxType = VFXType.Tokens;
                                    purchaseSignal.TokensGained = grandBalanceRewardProduct.BalanceAmount;
                                    break;
                                case "medallion":
                                    fxType = VFXType.Medallions;
                                    purchaseSignal.MedallionsGained = grandBalanceRewardProduct.BalanceAmount;
                                    break;
                                default:
                                    var errorMessage =
                                        $"Not implemented fetched product balance type: {grandBalanceRewardProduct.BalanceType}";
                                    Debug.LogError(errorMessage);
                                    RalteroLog.LogHandledException(new NotImplementedException(errorMessage));
                                    return;
                            }

                            _fxService.RequestViewportRelativeVFX(new Vector2(0, 0.5f), fxType);
                            _balanceService.LoadBalanceAsync(grandBalanceRewardProduct.BalanceType);
                            break;
                        // An unknown product type is logged as a handled exception, with no effect
                        // and no balance reload.
                        default:
                            string finalMessage =
                                $"Not implemented fetched product type: {_fetchedProduct.GetType()}";
                            Debug.LogError(finalMessage);
                            RalteroLog.LogHandledException(new NotImplementedException(finalMessage));
                            break;
                    }
                });
            }
        }

        private void OnPurchaseCancelled()
        {
            // Cancellation shows no popup.
            _bus.Fire(new PurchaseCommandCancelledSignal
            {
                Source = _signal.SingalSource,
                ButtonName = _signal.SourceName,
                CampaignId = _signal.CampaignId,
                PurchaseCancelledSignal = new PurchaseCancelledSignal()
            });
            _signal.OnCompletedCallback?.Invoke();
        }

        private void OnPurchaseError(string error)
        {
            // The user sees a fixed message; the store's own message goes only into the fail
            // signal.
            ShowErrorPopup("We couldn't complete your purchase. Please, try again later.");
            _bus.Fire(new PurchaseCommandFailSignal
            {
                Source = _signal.SingalSource,
                ButtonName = _signal.SourceName,
                CampaignId = _signal.CampaignId,
                PurchaseSignal = new PurchaseFailSignal
                {
                    ErrorDescription = error
                }
            });
            _signal.OnCompletedCallback?.Invoke();
        }

        private void ShowErrorPopup(string error)
        {
            // No action is passed for the button, so each caller ends the command itself after
            // showing the popup.
            _popupService.ShowMessageDialog("Purchase Error!", error, "OK", null);
        }
    }
}
