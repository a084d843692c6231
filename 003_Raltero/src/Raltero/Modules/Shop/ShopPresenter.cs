/*
 * Drives the shop popup. When its view registers, it checks the store flag and purchase service
 * status, asks ShopHelper for the catalog, fills the view with bundle products, then turns a
 * product tap into a purchase and reacts to each purchase status. SignalBus analytics signals mark
 * each stage (displayed, begin, completed, cancelled, fail, closed), and breadcrumbs are left at
 * each step. RegisterView must run first, since only it requests the catalog and starts the
 * crash-analytics user flow that Dispose ends. Dispose restores the HUD and fires a
 * location-specific in-app messaging event from a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Frame.Logger;
using Frame.Purchases;
using Frame.ScreenManagement;
using Raltero.WelveTro;
using Raltero.WelveTro.Notications;
using Raltero.Modules.Analytics;
using Raltero.Modules.FX;
using Raltero.Modules.Hud;
using Raltero.Modules.Messaging;
using Raltero.Modules.MillionaireMachine;
using Raltero.Modules.Navigation;
using Raltero.Modules.Purchases;
using UnityEngine;
using Zenject;
using Frame.Balance;
using Frame.FeatureConfig;
using Frame.Utils;

namespace Raltero.Modules.Shop
{
    public class ShopPresenter : Presenter<ShopView>
    {
        /// <summary>
        /// Feature-config key for the store flag. Only an explicit false value blocks the store; a
        /// missing key does not.
        /// </summary>
        private const string StoreAccess = "store.isEnabled";
        private readonly IHudController _hudController;
        private readonly ShopHelper _shopHelper;
        private readonly IFeatureConfigModel _featureConfigModel;
        private readonly IScreenManager _screenManager;
        private readonly IPopupService _popupService;
        private readonly IPurchaseService _purchaseService;
        private readonly IBalanceService _balanceService;
        private readonly IVFXService _fxService;
        private readonly SignalBus _bus;
        private readonly IMillionaireMachineService _mmService;
        private readonly IMessagingService _mesagingService;

        private readonly INavigationService _navigationService;
        private readonly LocationUtil _locationUtil;
        /// <summary>
        /// Hosts the close-event coroutine started from Dispose, so it can keep running after this
        /// presenter is disposed.
        /// </summary>
        private readonly CoroutineProxy _coroutines;

        public ShopPresenter(ShopHelper shopHelper,
                             IFeatureConfigModel featureConfigModel,
                             IScreenManager screenManager,
                             IPopupService popupService,
                             IPurchaseService purchaseService,
                             IBalanceService balanceService,
                             IVFXService fxService,
                             SignalBus bus,
                             IHudController hudController,
                             IMillionaireMachineService mmService,
                             IMessagingService messagingService,
                             INavigationService navigationService,
                             LocationUtil locationUtil,
                             CoroutineProxy coroutines)
        {
            _shopHelper = shopHelper;
            _featureConfigModel = featureConfigModel;
            _screenManager = screenManager;
            _popupService = popupService;
            _purchaseService = purchaseService;
            _balanceService = balanceService;
            _fxService = fxService;
            _bus = bus;
            _hudController = hudController;
            _mmService = mmService;
            _mesagingService = messagingService;
            _navigationService = navigationService;
            _locationUtil = locationUtil;
            _coroutines = coroutines;
        }

        public override void RegisterView(ShopView view)
        {
            base.RegisterView(view);

            // Sets the HUD to the store screen before the access check, so even a blocked shop
            // changes it. Dispose undoes this with SetPreviousScreen.
            _hudController.SetScreen("STORE", null);

            if (HasAccess())
            {
                RalteroLog.BeginUserFlow(ShopCrashAnalyticsFlow.Shopping);

                // ShowShopNotAvailable is also the failure callback. A catalog failure therefore
                // shows the same dialog as a blocked store and closes the popup on OK.
                _shopHelper.GetProducts(OnCatalogReady, ShowShopNotAvailable) ;
            }
        }

        private bool HasAccess()
        {
            // Access is refused when the config value parses as a bool and is false, or when the
            // purchase service reports NotAvailable. For example, a true flag with a NotAvailable
            // service gives false. The refusal path shows the unavailable dialog itself, so the
            // caller only decides whether to continue.
            if ((_featureConfigModel.TryGetConfigValueAsBool(StoreAccess, out bool access) && access == false) || 
                 _purchaseService.Status == PurchaseServiceStatus.NotAvailable)
            {
                ShowShopNotAvailable();
                access = false;
            }
            else
            {
                access = true;
            }

            // When the flag is missing and the service is available, access is granted and the
            // catalog is requested.
            return access;
        }

        private void ShowShopNotAvailable()
        {
            RalteroLog.LeaveBreadcrumbTrail();
            // The dialog's OK action starts closing the shop popup, so the user is not left on an
            // empty store.
            _popupService.ShowMessageDialog(
                "Error!",
                "Purchasing is not available at this time.",
                "OK", () => {view.StartClosePopup();});
        }

        private void OnCatalogReady(List<IStoreProduct> products)
        {
            // Fired only after a catalog arrives, so a blocked or failed shop never reports as
            // displayed.
            _bus.Fire(new ShopDisplayedSignal());

            RalteroLog.LeaveBreadcrumbTrail();
            // Only BundleProduct entries are shown; any other product type in the catalog is
            // dropped here.
            List<IStoreProduct> bundleProducts = products.FindAll(prod => prod is BundleProduct);
            // Collects the distinct promotion names across promoted bundles. Because this is a
            // set, one promotion on several bundles counts once.
            HashSet<string> promotions = new HashSet<string>();

            foreach (IStoreProduct product in bundleProducts)
            {
                if (product.HasPromo)
                {
                    foreach (string promo in product.PromoData.PromotionsApplied)
                    {
                        promotions.Add(promo);
                    }
                }
            }

            // True when the bundles carry two or more distinct promotions, or one promotion that
            // some bundle lacks. Example: {A} with one bundle that has no promotion gives true;
            // {A} on every bundle gives false; no promotions at all gives false.
            bool hasMultiplePromos = promotions.Count > 1 || (promotions.Count == 1 && bundleProducts.Exists(prod => prod.PromoData.PromotionsApplied.Count == 0));
            // Medallion amounts are shown only once the machine is unlocked.
            bool showMedallions = _mmService.MachineIsUnlocked;

            view.PopulateProducts(bundleProducts, hasMultiplePromos, showMedallions);

            // Subscribed after populating, so selections reach the presenter only once the
            // products are in place.
            view.ProductSelected += OnProductSelected;
            view.OpenPopup();
        }

        private void OnProductSelected(ShopElementSelectedSignal signal)
        {
            // Reachability is read once, up front. With no network the purchase is never started,
            // yet the begin signal still fires. ShowNetworkError then hides the spinner and closes
            // the shop.
            var isNetActive = Application.internetReachability != NetworkReachability.NotReachable;

            // Stamps the remaining promotion time onto the view's signal before forwarding it to
            // the bus.
            signal.TimeLeft = view.PromoMsLeft;
            _bus.Fire(signal);

            RalteroLog.LeaveBreadcrumbTrail(signal.Product.Sku);
            _screenManager.ShowSpinner();
            if (isNetActive)
            {
                // The callback captures the selected product, so each status change is reported
                // with that product's SKU and bundle amounts.
                _purchaseService.PurchaseItem(signal.Product, 
                                       (statusInfo) => OnPurchaseStatusChanged(statusInfo, signal.Product), false);
            }

            _bus.Fire(new ShopPurchaseBeginSignal
            {
                PurchaseSignal = new PurchaseBeginSignal
                {
                    Product = signal.Product,
                },
                TimeLeft = view.PromoMsLeft
            });

            if (!isNetActive)
            {
                ShowNetworkError();
            }
        }

        private void ShowThankYouPopup()
        {
            RalteroLog.LeaveBreadcrumbTrail();
            // The dialog's second callback plays token VFX at viewport point (0, 0.5), the left
            // edge at mid-height, and reloads the balance so the new chips show.
            _popupService.ShowMessageDialog(
                "Thank you!",
                "Your new Chips are in your account and ready to go!",
                "OK", 
                null,
                () =>
                {
                    _fxService.RequestViewportRelativeVFX(new Vector2(0.0f, 0.5f), VFXType.Tokens);
                    _balanceService.LoadBalanceAsync();
                },
                false,
                true);
        }

        /// <summary>
        /// Unlike the error paths, cancellation leaves the shop open so another product can be
        /// chosen.
        /// </summary>
        private void ShowCancelledPopup()
        {
            RalteroLog.LeaveBreadcrumbTrail();
            _bus.Fire(new ShopPurchaseCancelledSignal
            {
                TimeLeft = view.PromoMsLeft
            });

            _popupService.ShowMessageDialog("Purchase Cancelled",
                                            "Your purchase was cancelled.",
                                            "OK");
        }

        private void ShowErrorPopup()
        {
            RalteroLog.LeaveBreadcrumbTrail();
            _popupService.ShowMessageDialog("Error!", "Your purchase could not be completed.", "OK");
        }

        private void ShowNetworkError()
        {
            RalteroLog.LeaveBreadcrumbTrail();
            // Hides the spinner shown in OnProductSelected, since no purchase callback was
            // requested to hide it.
            _screenManager.HideSpinner();
            _popupService.ShowMessageDialog(
                "Purchasing Not available",
                "Purchasing is currently not available. Please try again later.",
                "OK");

            view.StartClosePopup();
            _bus.Fire(new ShopPurchaseFailSignal
            {
                PurchaseSignal = new PurchaseFailSignal
                {
                    ErrorDescription = "No network",
                },
                TimeLeft = view.PromoMsLeft
            });
        }

        private void OnPurchaseStatusChanged(PurchaseStatusInfo statusInfo, IStoreProduct product)
        {
            RalteroLog.LeaveBreadcrumbTrail(product.Sku + " " + statusInfo.PurchaseStatus);
            // Each handled status hides the spinner shown at selection. Statuses other than
            // Completed, Cancelled and Error fall through and leave the spinner showing.
            switch (statusInfo.PurchaseStatus)
            {
                case PurchaseStatus.Completed:
                    _screenManager.HideSpinner();
                    // The success signal fires before the thank-you dialog opens and before the
                    // popup starts closing.
                    TriggerPurchaseSuccessSignal(statusInfo, product);
                    ShowThankYouPopup();
                    view.StartClosePopup();
                    break;
                case PurchaseStatus.Cancelled:
                    _screenManager.HideSpinner();
                    ShowCancelledPopup();
                    break;
                case PurchaseStatus.Error:
                    _screenManager.HideSpinner();
                    ShowErrorPopup();
                    view.StartClosePopup();
                    _bus.Fire(new ShopPurchaseFailSignal
                    {
                        PurchaseSignal = new PurchaseFailSignal
                        {
                        ErrorDescription = statusInfo.Message,
                        },
                        TimeLeft = view.PromoMsLeft
                    });
                    break;
            }
        }

        private void TriggerPurchaseSuccessSignal(PurchaseStatusInfo statusInfo, IStoreProduct product)
        {
            // Non-bundle products return before any signal, so they produce no completed event.
            // For a bundle, Medallions is always counted and BalanceAmount goes to tokens or
            // medallions by BalanceType. For example, Medallions 5 with type "medallion" and
            // amount 100 gives 0 tokens and 105 medallions; type "token" gives 100 tokens and 5
            // medallions. Any other type credits only the base medallions.
            long tokens = 0;
            long medallions = 0;
            if (!(product is BundleProduct productAsBundle))
            {
                return;
            }

            medallions = productAsBundle.Medallions;
            
            switch (productAsBundle.BalanceType)
            {
                case "token":
                    tokens = productAsBundle.BalanceAmount;
                    break;
                
                case "medallion":
                    medallions += productAsBundle.BalanceAmount;
                    break;
            }

            _bus.Fire(new ShopPurchaseCompletedSignal
            {
                PurchaseSignal = new PurchaseSuccessSignal
                {
                    TokensGained = tokens,
                    MedallionsGained = medallions,
                    TransactionId = statusInfo.NativeStoreTransactionID,
                },
                TimeLeft = view.PromoMsLeft
            });
        }

        public override void Dispose()
        {
            // EndUserFlow runs here even when access was refused and BeginUserFlow never ran.
            _bus.Fire(new ShopClosedSignal());

            RalteroLog.EndUserFlow(ShopCrashAnalyticsFlow.Shopping);
            // Restores the HUD screen that RegisterView replaced with SetScreen.
            _hudController.SetPreviousScreen();

            _coroutines.StartCoroutine(TriggerCloseInappEvent());

        }
        /// <summary>
        /// Picks the in-app event by the current navigation location. Dashboard and sub-lobby send
        /// Store.Closed.FromLobby with a LobbyID ("Main" for the dashboard). The millionaire
        /// machine and games send Store.Closed.FromGame with a GameID. Any other location sends
        /// nothing.
        /// </summary>
        private IEnumerator TriggerCloseInappEvent()
        {
            string currentLocation = _navigationService.CurrentLocation;

            if (currentLocation == GrandState.DASHBOARD)
            {
                _mesagingService.TriggerInappEvent("Store.Closed.FromLobby", new Dictionary<string, string>() { { "LobbyID", "Main" } });
            }
            else if (currentLocation == GrandState.SUBLOBBY)
            {
                _mesagingService.TriggerInappEvent("Store.Closed.FromLobby", new Dictionary<string, string>() { { "LobbyID", _locationUtil.CurrentLocation } });
            }
            else if (currentLocation == GrandState.MILLIONAIRE_MACHINE)
            {
                _mesagingService.TriggerInappEvent("Store.Closed.FromGame", new Dictionary<string, string> { { "GameID", GrandState.MILLIONAIRE_MACHINE } });
            }
            else if (currentLocation == GrandState.GAME)
            {
                // In a game, touches are blocked for half a second, then re-enabled before the
                // event fires.
                _screenManager.BlockTouches();
                yield return new WaitForSeconds(0.5f);
                _screenManager.AllowTouches();

                _mesagingService.TriggerInappEvent("Store.Closed.FromGame", new Dictionary<string, string> { { "GameID", _locationUtil.CurrentLocation } });
            }
        }
    }
}
