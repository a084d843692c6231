/*
 * Runs one interactive purchase at a time: each PurchaseItem overload stores the product and the
 * caller's callbacks, shows a confirmation popup, and on acceptance shows a spinner and hands the
 * product to the purchase service. Status updates from that service lead to completion (a message
 * dialog, then the complete callback with the transaction id), cancellation or error. Each ending
 * clears the stored state before calling the saved callback, so that callback can start a new
 * purchase. While a product is stored, new requests are refused through their own cancel callback.
 */
using System;
using System.Globalization;
using Frame.ScreenManagement;
using UnityEngine;

namespace Frame.Purchases
{
    public class InteractivePurchaseService : IInteractivePurchaseService
    {
        /// <summary>
        /// Filled with the product name, price amount and currency code, e.g. "Would you like to
        /// purchase Gems for 5 USD?".
        /// </summary>
        private static string PurchaseMessage = "Would you like to purchase {0} for {1} {2}?";

        private readonly IPopupService _popupService;
        private readonly IScreenManager _screenManager;
        private readonly IPurchaseService _purchaseService;

        /// <summary>
        /// Non-null exactly while a purchase is running; set in SetupPurchase and cleared in
        /// CleanUp.
        /// </summary>
        private IStoreProduct _productInProgress;

        private string _oldTier;

        private string _successMessage;
        private Action< string > _completeCallback;
        private Action _cancelledCallback;
        private Action< string > _errorCallback;

        public bool PurchaseInProgress => _productInProgress != null;

        public InteractivePurchaseService(IPopupService popupService, IScreenManager screenManager, IPurchaseService purchaseService)
        {
            _popupService = popupService;
            _screenManager = screenManager;
            _purchaseService = purchaseService;
        }

        public void PurchaseItem( IStoreProduct product, string successMessage, Action< string > completeCallback, Action cancelledCallback,
                                  Action< string > errorCallback, string purchaseButtonText = "Purchase", string cancelButtonText = "Cancel", bool showSpinner = true )
        {
            if( !SetupPurchase( product, successMessage, completeCallback, cancelledCallback, errorCallback ) )
            {
                return;
            }

            _popupService.ShowYesNoDialog( "Purchase product", string.Format( PurchaseMessage, _productInProgress.Name, _productInProgress.Price.amount, _productInProgress.Price.currencyCode ),
                                           purchaseButtonText, cancelButtonText, OnPurchaseAccepted, CancelPurchase, showSpinner: showSpinner );
        }
        
        /// <summary>
        /// The caller's popup raises StartPurchase or CancelPurchase on the params object; handlers
        /// are added on each call and not removed here.
        /// </summary>
        public void PurchaseItem( string popupName, InteractivePurchasePopupParams paramsObject, IStoreProduct product, string successMessage, Action< string > completeCallback, Action cancelledCallback, Action< string > errorCallback,
                                  bool showSpinner = true )
        {
            if( !SetupPurchase( product, successMessage, completeCallback, cancelledCallback, errorCallback ) )
            {
                return;
            }

            paramsObject.StartPurchase += OnPurchaseAccepted;
            paramsObject.CancelPurchase += CancelPurchase;

            _popupService.ShowModalScreen( popupName, false, paramsObject, showSpinner: showSpinner );
        }
        
        public void PurchaseItem( IStoreProduct product, string title, string message, GameObject productArt, string footNote, string successMessage, Action< string > completeCallback, Action cancelledCallback,
                                  Action< string > errorCallback, string cancelButtonText = "Cancel", bool showSpinner = true )
        {
            if( !SetupPurchase( product, successMessage, completeCallback, cancelledCallback, errorCallback ) )
            {
                return;
            }

            // A new CultureInfo gives a writable copy of the invariant format, since the invariant
            // one is read-only; with "$" as symbol, "C2" renders 4.5 as "$4.50".
            NumberFormatInfo numberFormatInfo = new CultureInfo( CultureInfo.InvariantCulture.Name ).NumberFormat;
            numberFormatInfo.CurrencySymbol = "$";

            _popupService.ShowModalScreen( "Canvas_UI_MultiusePopup", false,
                                           new MultiusePopUpParams( MultiusePopUpView.PopUpType.TwoButtons, title, message, cancelButtonText,
                                                                    product.Price.amount.ToString( "C2", numberFormatInfo ), "", "", productArt,
                                                                    CancelPurchase, OnPurchaseAccepted, footnote: footNote, rightButtonGrows:true, rightCancelAction:CancelPurchase, showFaceoffAlways: true), showSpinner: showSpinner );
            
        }
        /// <summary>
        /// A refused request gets its own cancelledCallback, and the purchase already running keeps
        /// its state.
        /// </summary>
        private bool SetupPurchase( IStoreProduct product, string successMessage, Action< string > completeCallback, Action cancelledCallback, Action< string > errorCallback )
        {
            if( PurchaseInProgress )
            {
                cancelledCallback?.Invoke();
                return false;
            }

            _productInProgress = product;
            _successMessage = successMessage;
            _completeCallback = completeCallback;
            _cancelledCallback = cancelledCallback;
            _errorCallback = errorCallback;
            return true;
        }

        private void OnPurchaseAccepted()
        {
            // The spinner stays up until CompletePurchase or CleanUp hides it.
            _screenManager.ShowSpinner();

            _purchaseService.PurchaseItem( _productInProgress, OnPurchaseStatusChanged );
        }

        private void OnPurchaseStatusChanged( PurchaseStatusInfo statusInfo )
        {
            // Statuses other than these three are ignored, and the purchase stays in progress.
            switch( statusInfo.PurchaseStatus )
            {
                case PurchaseStatus.Completed:
                    CompletePurchase( statusInfo.NativeStoreTransactionID );
                    break;
                case PurchaseStatus.Cancelled:
                    CancelPurchase();
                    break;
                case PurchaseStatus.Error:
                    CancelPurchaseWithError( statusInfo.Message );
                    break;
            }
        }

        private void CancelPurchaseWithError( string error )
        {
            // Copied first because CleanUp nulls the field before the callback runs.
            var errorCallback = _errorCallback;
            
            CleanUp();
            
            errorCallback?.Invoke( error );
        }
        
        private void CancelPurchase()
        {
            var cancelCallback = _cancelledCallback;
            
            CleanUp();
            
            cancelCallback?.Invoke();
        }

        private void CompletePurchase( string transactionId )
        {
            // The state stays set while the dialog is open, so PurchaseInProgress is true until
            // the player presses OK.
            _screenManager.HideSpinner();

            _popupService.ShowMessageDialog( "Purchase Complete!", _successMessage, "OK", () => Complete( transactionId ), null );
        }

        private void Complete( string transactionId )
        {
            var completeCallback = _completeCallback;

            CleanUp();

            completeCallback?.Invoke( transactionId );
        }

        /// <summary>
        /// Every ending passes through here, so cancel and error paths also hide the spinner.
        /// </summary>
        private void CleanUp()
        {
            _productInProgress = null;
            _completeCallback = null;
            _cancelledCallback = null;
            _errorCallback = null;
            _screenManager.HideSpinner();
        }
    }
}
