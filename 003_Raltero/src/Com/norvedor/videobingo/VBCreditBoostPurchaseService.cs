/*
 * Sells the same bingo boosts for in-game credits instead of a store purchase. Each Query method
 * stores the caller's callback and passes an internal boost name to PurchaseBoost. PurchaseBoost
 * prices the boost from the product's credit tier table using the current wager and earlier
 * purchases, checks that the player can afford it, and deducts the cost through the balance
 * service. The result goes straight to HandlePurchaseResult, which invokes the stored callback
 * once and clears it, with no wait on modal dialogs.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using RALTERO.Session;
using Raltero.Services.NetworkServices;

namespace com.norvedor.videobingo
{
    public class VBCreditBoostPurchaseService : VBSceneMonoBehaviour, IBingoBoostPurchaseService, Zenject.IInitializable, IDisposable
    {
        [Zenject.Inject]
        IContainerManager containerManager;
        [Zenject.Inject]
        IBalanceService balanceService;
    
        [Zenject.Inject]
        private GameModel gameModel { get; set; }
        [Zenject.Inject]
        private BoostsModel boostsModel {get;set;}
        [Zenject.Inject]
        private ProductPurchaseConfigModel productPurchaseModel { get; set; }

        /// <summary>
        /// Holds the single callback for the purchase in progress; each Query method overwrites it,
        /// and HandlePurchaseResult clears it after use.
        /// </summary>
        Action<bool, PurchaseProductInfo> purchaseResultCallback;

        public void Initialize()
        {
            Init();            
        }

        #region Boost Purchase Methods
        /// <summary>
        /// The productID passed here is the internal boost name, such as "single_daub", and not a
        /// store ID, because the credit price is looked up by that name.
        /// </summary>
        void PurchaseBoost(string productID, Action<bool, PurchaseProductInfo> handlePurchaseResult)
        {
            VBLog.LeaveBreadcrumb(string.Format("Purchasing Boost - product:{0}; PurchaseType: RALTEROCredits", productID));

            //Query for Product Cost
            int productCost = GetProductCreditCost(productID);
            // A cost of -1 means the boost has no credit price; in that case the method returns
            // without calling handlePurchaseResult.
            if (productCost != -1)
            {
                if (containerManager.UserCanWager(productCost, BalanceType.credit))
                {
                    // Deducts the cost by passing a negative amount, so a price of 50 credits
                    // becomes -50. The callback receives -1 as the balance when the update did not
                    // succeed.
                    balanceService.UpdateBalanceAsync(-1 * productCost, "videoBingo", (long balance, BalanceType balanceType) =>
                    {
                        if (balance != -1)
                        {
                            handlePurchaseResult(true, new PurchaseProductInfo(productID, productCost, ""));
                        }
                        else
                        {
                            handlePurchaseResult(false, null);
                        }
                    }, BalanceType.credit);
                }
                else
                {
                    // The failure result is delivered before the container runs its out-of-credits
                    // handling.
                    handlePurchaseResult(false, null);
                    containerManager.HandleOutOfCredits();
                }
            }
        }

        #region Purchase Methods
        public void QueryForSingleDaubPurchase(Action<bool, PurchaseProductInfo> callback, Action<string> reportFail)
        {
            purchaseResultCallback = callback;
            try
            {
                // Any exception from pricing or the balance check is caught below and reported as
                // a failed purchase.
                PurchaseBoost("single_daub", HandlePurchaseResult);
            }
            catch (Exception Excp)
            {
                VBLog.LogHandledException(new LogException("[VBCreditBoostPurchaseService]: Exception in Single Daubs Purchase: ", Excp));
                HandlePurchaseResult(false);
            }
        }

        public void QueryForExtraDaubsPurchase(Action<bool, PurchaseProductInfo> callback, Action<string> reportFail)
        {
            purchaseResultCallback = callback;
            try
            {
                PurchaseBoost("extra_daubs", HandlePurchaseResult);
            }
            catch (Exception Excp)
            {
                VBLog.LogHandledException(new LogException("[VBCreditBoostPurchaseService]: Exception in Extra Daubs Purchase: ", Excp));
                HandlePurchaseResult(false);
            }
        }

        public void QueryForExtraBallsPurchase(Action<bool, PurchaseProductInfo> callback, Action<string> reportFail)
        {
            purchaseResultCallback = callback;
            try
            {
                PurchaseBoost("extra_balls", HandlePurchaseResult);
            }
            catch (Exception Excp)
            {
                VBLog.LogHandledException(new LogException("[VBCreditBoostPurchaseService]: Exception in Extra Balls Purchase: ", Excp));
                HandlePurchaseResult(false);
            }
        }

        public void QueryForWagerScreenPurchase(Action<bool, PurchaseProductInfo> callback, Action<string> reportFail)
        {
            purchaseResultCallback = callback;
            try
            {
                string productId = null;
                // Uses the same priority order as the store service: combo pack, then extra
                // patterns, then bonus patterns, then wild balls.
                if (gameModel.isComboSelected) //Combo Pack
                {
                    productId = "combo_pack";
                }
                else if (gameModel.isExtraPatternSelected)//Extra Patterns
                {
                    productId = "extra_patterns";
                }
                else if (gameModel.isBonusPatternSelected)//Bonus Patterns
                {
                    productId = "bonus_patterns";
                }
                else if (gameModel.isWildBallSelected)//Wild Balls
                {
                    productId = "wild_balls";
                }

                // If no selection flag is set, productId is still null at this call.
                PurchaseBoost(productId, HandlePurchaseResult);
            }
            catch (Exception Excp)
            {
                VBLog.LogHandledException(new LogException("[VBCreditBoostPurchaseService]: Exception in Wager Screen Boost Purchase: ", Excp));
                HandlePurchaseResult(false);
            }
        }
        #endregion
        #endregion

        //After finishing and dismissing the last dialog, is called.
        void HandlePurchaseResult(bool result, PurchaseProductInfo productInfo = null)
        {
            // Serializes productInfo as JSON for the log; Newtonsoft writes a null object as
            // "null".
            Debug.LogError("HandlePurchaseResult  :  resutl = " + result + " .....   puchase = " + JsonConvert.SerializeObject(productInfo));
            if (purchaseResultCallback != null)
            {
                // Called directly with no modal wait, so the caller may receive the result while a
                // dialog is still showing.
                purchaseResultCallback(result, productInfo);
                purchaseResultCallback = null;
            }
        }

        /// <summary>
        /// Mirrors GetProductID in the store service but reads creditTierDictionary. It returns -1
        /// when the product has no credit table or the name is not one of the seven boosts.
        /// </summary>
        private int GetProductCreditCost(string boostName)
        {
            PurchaseProduct product = productPurchaseModel.GetProductByName(boostName);
            // For example, a bet of 10 per card on 4 cards keys the row at 40.
            long uWager = gameModel.betPerCard * gameModel.cardsSelected;
            int uCost = -1;
            if (product.creditTierDictionary != null)
            {
                switch (boostName)
                {
                    case "combo_pack":
                        {
                            uCost = product.creditTierDictionary[uWager][0];
                            break;
                        }
                    case "extra_patterns":
                        {
                            uCost = product.creditTierDictionary[uWager][0];
                            break;
                        }
                    case "bonus_patterns":
                        {
                            uCost = product.creditTierDictionary[uWager][0];
                            break;
                        }

                    case "wild_balls":
                        {
                            uCost = product.creditTierDictionary[uWager][0];
                            break;
                        }
                    case "extra_balls":
                        {
                            // For example, two extra balls and no extra daubs already bought gives
                            // index 2.
                            uCost = product.creditTierDictionary[uWager][boostsModel.numberOfExtraBallsPurchased + boostsModel.numberOfExtraDaubsPurchased];
                            break;
                        }
                    case "single_daub":
                        {
                            // This row is keyed by the bet per card alone, not by the total wager.
                            uCost = product.creditTierDictionary[gameModel.betPerCard][boostsModel.numberOfSingleDaubsPurchased];
                            break;
                        }
                    case "extra_daubs":
                        {
                            uCost = product.creditTierDictionary[uWager][boostsModel.numberOfExtraBallsPurchased];
                            break;
                        }
                    default:
                        {
                            return -1;
                        }
                }
            }

            return uCost;
        }

        public void Dispose()
        {
            
        }
    }
}
