/*
 * Sells bingo boosts through the container's store dialog. Initialize builds a name-to-sprite map
 * from two parallel inspector arrays. Each Query method stores the caller's callback and resolves
 * a store product ID from the boost name, the current wager and how many related boosts were
 * already bought. It then passes that ID to PurchaseBoost along with the boost's art and dialog
 * text. Results return through HandlePurchaseResult, which waits on a coroutine until the
 * container leaves its modal state, then invokes the stored callback once and clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RALTERO.Session;

namespace com.norvedor.videobingo
{
    using FrameLib.Resources;
    /// <summary>
    /// Zenject calls Initialize after injection and Dispose on teardown; the sprite map must exist
    /// before any Query method runs.
    /// </summary>
    public class MobileBingoBoostPurchaseService : VBSceneMonoBehaviour, IBingoBoostPurchaseService, Zenject.IInitializable, IDisposable
    {
        [Zenject.Inject]
        IContainerManager containerManager;

        [Zenject.Inject]
        private GameModel gameModel { get; set; }
        [Zenject.Inject]
        private BoostsModel boostsModel {get;set;}
        [Zenject.Inject]
        private ProductPurchaseConfigModel productPurchaseModel { get; set; }

        /// <summary>
        /// Holds the single callback for the purchase in progress; every Query method overwrites
        /// it, so starting a new query replaces an unfinished one.
        /// </summary>
        Action<bool, PurchaseProductInfo> purchaseResultCallback;

        /// <summary>
        /// Parallel to boostPurchaseTextures, where entry i names sprite i. The Query methods look
        /// up combo_pack, extra_patterns, bonus_patterns, wild_balls, single_daub, extra_daubs and
        /// extra_balls, and a name missing here makes the dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public string[] boostPurchaseTextureNames;
        public Sprite[] boostPurchaseTextures;

        /// <summary>
        /// Built in Initialize from the two arrays above; the Query methods read it and Dispose
        /// clears it.
        /// </summary>
        Dictionary<string, Sprite> _boostPurchaseTextures;

        /// <summary>
        /// Every result coroutine runs under this group name, and Dispose removes the group by the
        /// same name.
        /// </summary>
        const string BOOSTPURCHASE_COROUTINE_MANAGER_NAME = "com.norvedor.videobingo.boostpurchase.coroutine";

        public void Initialize()
        {
            Init();
            _boostPurchaseTextures = CreateDictionary<Sprite>(boostPurchaseTextureNames, boostPurchaseTextures);
        }

        /// <summary>
        /// Passed as the footnote of every store dialog opened by PurchaseBoost.
        /// </summary>
        const string PURCHASE_FOOT_NOTE_TEXT = "NOTE: This purchase is a one-time use, good for one round only.";
        const string PURCHASE_SUCCESS_MESSAGE_DEFAULT = "Let's go for a bingo!";
        const string PURCHASE_SUCCESS_MESSAGE_WILD_BALLS = "Wild balls are on their way!";
        const string PURCHASE_SUCCESS_MESSAGE_EXTRA_BALLS = "3 more balls are on their way!";
        const string PURCHASE_SUCCESS_MESSAGE_COMBO_PACK = "Combo pack is on it's way!";
        const string PURCHASE_SUCCESS_MESSAGE_BONUS_PATTERNS = "Bonus Patterns are on their way!";
        const string PURCHASE_SUCCESS_MESSAGE_EXTRA_PATTERNS = "Your 5 extra patterns are ready to go. Good luck!";

        const string TITLE_PURCHASE_WILD_BALL = "Purchase Wild Balls?";
        const string TITLE_PURCHASE_BONUS_PATTERN = "Purchase Bonus Patterns?";
        const string TITLE_PURCHASE_EXTRA_PATTERN = "Purchase Extra Patterns?";
        const string TITLE_PURCHASE_COMBO_PACK = "Purchase a Combo Pack?";
        const string TITLE_PURCHASE_SINGLE_DAUB = "Purchase Single Daub?";
        const string TITLE_PURCHASE_EXTRA_DAUB = "Purchase Extra Daubs?";
        const string TITLE_PURCHASE_EXTRA_BALLS = "Purchase Extra Balls?";

        const string MESSAGE_PURCHASE_WILD_BALL = "Buy wild balls to try and hit Bingo!";
        const string MESSAGE_PURCHASE_BONUS_PATTERN = "Buy bonus patterns to try and hit Bingo!";
        const string MESSAGE_PURCHASE_EXTRA_PATTERN = "Buy 5 extra patterns to increase your chances of winning!";
        const string MESSAGE_PURCHASE_COMBO_PACK = "Buy combo pack to try and hit Bingo!";
        const string MESSAGE_PURCHASE_SINGLE_DAUB = "Daub a random number anywhere it appears!";
        const string MESSAGE_PURCHASE_EXTRA_DAUB = "Score two extra daubs for each card in play!";
        const string MESSAGE_PURCHASE_EXTRA_BALLS = "Buy 3 extra balls to try and hit Bingo!";

        #region Public Methods
        /// <summary>
        /// Pairs keys[i] with values[i] up to the shorter array's length, so extra entries in the
        /// longer array are ignored. For example, keys {"a", "", "b"} with values {s1, s2} gives
        /// uLen 2, skips the empty key, and returns {"a": s1}.
        /// </summary>
        public static Dictionary<string, T> CreateDictionary<T>(string[] keys, T[] values)
        {
            Dictionary<string, T> ret = new Dictionary<string, T>();
            int uLen = Mathf.Min(keys.Length, values.Length);
            for (int i = 0; i < uLen; i++) {
                if (keys[i] == "")
                    continue;

                // Dictionary.Add throws ArgumentException on a repeated key, so the names must be
                // unique.
                ret.Add(keys[i], values[i]);
            }

            return ret;
        }

        public void Dispose()
        {
            // Any exception thrown during teardown is logged here and not rethrown.
            try
            {
                CoroutineManager.RemoveManager(BOOSTPURCHASE_COROUTINE_MANAGER_NAME);
                if (_boostPurchaseTextures != null)
                {
                    _boostPurchaseTextures.Clear();
                }
                boostPurchaseTextures = null;       
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new Exception("[MobileBingoBoostPurchaseService]: OnDestroy: Exception: " + e.Message));
            }
        }
        #endregion

        #region Boost Purchase Methods
        /// <summary>
        /// Builds a UI Image holding the boost art and hands it to the container's store flow.
        /// Completion is reported back through the three callbacks wired below.
        /// </summary>
        void PurchaseBoost(string productID, string title, string message, string successMessage, Sprite purchaseTexture, Action<bool, PurchaseProductInfo> handlePurchaseResult, Action<string> reportFail)
        {
            VBLog.LeaveBreadcrumb(string.Format("Purchasing Boost - product:{0}; title:{1}", productID, title));

            GameObject go = new GameObject("vb_boost_product_art");
            Image image = go.AddComponent<Image>();
            image.sprite = purchaseTexture;
            RectTransform rect = go.GetComponent<RectTransform>();
            // Sets the art's size to 1000 by 400 units before the object is passed into the
            // dialog.
            rect.sizeDelta = new Vector2(1000f, 400f);

            // Success maps to handlePurchaseResult(true) and the third callback maps to
            // handlePurchaseResult(false). The error callback only forwards the error text to
            // reportFail when reportFail is non-null; it does not call handlePurchaseResult.
            containerManager.PurchaseItem
            (productID,
                title,
                message,
                go,
                PURCHASE_FOOT_NOTE_TEXT,
                successMessage,
                true,
                (product)=>{ handlePurchaseResult(true, product); },
                (product, error)=>{reportFail?.Invoke(error); },
                (product)=>{ handlePurchaseResult(false, product); }
            );
        }

        #region Purchase Methods
        /// <summary>
        /// Only one wager-screen boost is bought per call, chosen in priority order: combo pack,
        /// then extra patterns, then bonus patterns, then wild balls.
        /// </summary>
        public void QueryForWagerScreenPurchase(Action<bool, PurchaseProductInfo> callback, Action<string> reportFail)
        {
            purchaseResultCallback = callback;
            string productId = null;
            string title = "";
            string message = "";
            string successMessage = PURCHASE_SUCCESS_MESSAGE_DEFAULT;
            Sprite boostTexture = null;

            if (gameModel.isComboSelected) //Combo Pack
            {
                productId = GetProductID("combo_pack");
                boostTexture = _boostPurchaseTextures["combo_pack"];
                title = TITLE_PURCHASE_COMBO_PACK;
                message = MESSAGE_PURCHASE_COMBO_PACK;
                successMessage = PURCHASE_SUCCESS_MESSAGE_COMBO_PACK;
            }
            else if (gameModel.isExtraPatternSelected)//Extra Patterns
            {
                productId = GetProductID("extra_patterns");
                boostTexture = _boostPurchaseTextures["extra_patterns"];
                title = TITLE_PURCHASE_EXTRA_PATTERN;
                message = MESSAGE_PURCHASE_EXTRA_PATTERN;
                successMessage = PURCHASE_SUCCESS_MESSAGE_EXTRA_PATTERNS;
            }
            else if (gameModel.isBonusPatternSelected)//Bonus Patterns
            {
                productId = GetProductID("bonus_patterns");
                boostTexture = _boostPurchaseTextures["bonus_patterns"];
                title = TITLE_PURCHASE_BONUS_PATTERN;
                message = MESSAGE_PURCHASE_BONUS_PATTERN;
                successMessage = PURCHASE_SUCCESS_MESSAGE_BONUS_PATTERNS;
            }
            else if (gameModel.isWildBallSelected)//Wild Balls
            {
                productId = GetProductID("wild_balls");
                boostTexture = _boostPurchaseTextures["wild_balls"];
                title = TITLE_PURCHASE_WILD_BALL;
                message = MESSAGE_PURCHASE_WILD_BALL;
                successMessage = PURCHASE_SUCCESS_MESSAGE_WILD_BALLS;
            }

            // productId stays null only when none of the four selection flags is set, and that
            // case is logged and reported as a failure.
            if (productId != null)
            {
                try
                {
                    PurchaseBoost(productId, title, message, successMessage, boostTexture, HandlePurchaseResult, reportFail);
                }
                catch (Exception excp)
                {
                    VBLog.LogHandledException(new LogException("[MobileBingoBoostPurchaseService]: Exception in Wager Screen Boost Purchase: ", excp));
                    // Failures use the same delayed path as store results, so the callback still
                    // waits for any open dialog to close.
                    HandlePurchaseResult(false);
                }
            }
            else
            {
                string error = "[MobileBingoBoostPurchaseService]: No purchase ID returned for Wager Screen purchase!";
                VBLog.LeaveBreadcrumb(error);
                VBLog.LogHandledException(new LogException(error));
                HandlePurchaseResult(false);
            }
        }

        /// <summary>
        /// The single daub is priced by the per-card bet and by how many single daubs were already
        /// bought, as GetProductID shows.
        /// </summary>
        public void QueryForSingleDaubPurchase(Action<bool, PurchaseProductInfo> callback, Action<string> reportFail)
        {
            purchaseResultCallback = callback;

            string productId = GetProductID("single_daub");
            Sprite boostTexture = _boostPurchaseTextures["single_daub"];

            if (productId != null)
            {
                try
                {
                    PurchaseBoost(productId, TITLE_PURCHASE_SINGLE_DAUB, MESSAGE_PURCHASE_SINGLE_DAUB, PURCHASE_SUCCESS_MESSAGE_DEFAULT, boostTexture, HandlePurchaseResult, reportFail);
                }
                catch( Exception e )
                {
                    VBLog.LogHandledException(new LogException("[MobileBingoBoostPurchaseService]: Exception in Single Daub Purchase: ", e));
                    HandlePurchaseResult(false);
                }
            }
            else
            {
                VBLog.LogHandledException(new LogException("[MobileBingoBoostPurchaseService]: No purchase ID returned for Single Daub!"));
                HandlePurchaseResult(false);
            }
        }

        /// <summary>
        /// The extra daub tier index comes from the count of extra balls already bought, as
        /// GetProductID shows.
        /// </summary>
        public void QueryForExtraDaubsPurchase(Action<bool, PurchaseProductInfo> callback, Action<string> reportFail)
        {
            purchaseResultCallback = callback;
            string productId = GetProductID("extra_daubs");
            Sprite boostTexture = _boostPurchaseTextures["extra_daubs"];

            if (productId != null)
            {
                try
                {
                    PurchaseBoost(productId, TITLE_PURCHASE_EXTRA_DAUB, MESSAGE_PURCHASE_EXTRA_DAUB, PURCHASE_SUCCESS_MESSAGE_DEFAULT, boostTexture, HandlePurchaseResult, reportFail);
                }
                catch (Exception excp)
                {
                    VBLog.LogHandledException(new LogException("[MobileBingoBoostPurchaseService]: Exception in Extra Daubs Purchase: ", excp));
                    HandlePurchaseResult(false);
                }
            }
            else
            {
                string error = "[MobileBingoBoostPurchaseService]: No purchase ID returned for Extra Daubs!";
                VBLog.LeaveBreadcrumb(error);
                VBLog.LogHandledException(new LogException(error));
                HandlePurchaseResult(false);
            }
        }

        /// <summary>
        /// The extra balls tier index is the sum of extra balls and extra daubs already bought.
        /// </summary>
        public void QueryForExtraBallsPurchase(Action<bool, PurchaseProductInfo> callback, Action<string> reportFail)
        {
            purchaseResultCallback = callback;
            string productId = GetProductID("extra_balls");
            Sprite boostTexture = _boostPurchaseTextures["extra_balls"];

            if (productId != null)
            {
                try
                {
                    PurchaseBoost(productId, TITLE_PURCHASE_EXTRA_BALLS, MESSAGE_PURCHASE_EXTRA_BALLS, PURCHASE_SUCCESS_MESSAGE_EXTRA_BALLS, boostTexture, HandlePurchaseResult, reportFail);
                }
                catch (Exception excp)
                {
                    VBLog.LogHandledException(new LogException("[MobileBingoBoostPurchaseService]: Exception in Extra Balls Purchase: ", excp));
                    HandlePurchaseResult(false);
                }
            }
            else
            {
                string error = "[MobileBingoBoostPurchaseService]: No purchase ID returned for Extra Balls!";
                VBLog.LeaveBreadcrumb(error);
                VBLog.LogHandledException(new LogException(error));
                HandlePurchaseResult(false);
            }
        }
        #endregion
        #endregion

        //After finishing and dismissing the last dialog, is called.
        void HandlePurchaseResult(bool result, PurchaseProductInfo productInfo = null)
        {
            //We need to wait until the dialog is gone to return result;
            CoroutineManager.StartCoroutine(BOOSTPURCHASE_COROUTINE_MANAGER_NAME, WaitForPurchaseDialogue(result, productInfo));
        }

        //After the last dialog is dismissed in the service.
        void FinalPurchasePopupClosedEvent(PurchaseProductInfo productInfo = null)
        {
            CoroutineManager.StartCoroutine(BOOSTPURCHASE_COROUTINE_MANAGER_NAME, WaitForPurchaseDialogue(true, productInfo));
        }

        /// <summary>
        /// Polls once per frame while the container is modal, so the caller only receives the
        /// result after the purchase dialogs are gone.
        /// </summary>
        IEnumerator WaitForPurchaseDialogue(bool result, PurchaseProductInfo productInfo = null)
        {
            while(containerManager.IsAppInModalState) {
                yield return 0;
            }

            if (purchaseResultCallback != null)
            {
                purchaseResultCallback(result, productInfo);
                // Clearing the callback makes each stored callback fire at most once, even if
                // several result coroutines complete.
                purchaseResultCallback = null;
            }
        }

        /// <summary>
        /// Returns the product's root ID with a tier entry appended. Boosts that have a purchase
        /// count use that count as the index into the tier row, so each repeat purchase resolves to
        /// the next entry. Names outside the seven handled cases return null.
        /// </summary>
        private string GetProductID(string boostName)
        {
            PurchaseProduct product = productPurchaseModel.GetProductByName(boostName);
            string productID = product.productRoot;
            // Computes the total wager for the round. For example, a bet of 10 per card on 4 cards
            // gives uWager 40, so tierDictionary[40] supplies the row.
            long uWager = gameModel.betPerCard * gameModel.cardsSelected;

            switch (boostName)
            {
                case "combo_pack":
                    {
                        productID += product.tierDictionary[uWager][0];
                        break;
                    }
                case "extra_patterns":
                    {
                        productID += product.tierDictionary[uWager][0];
                        break;
                    }
                case "bonus_patterns":
                    {
                        productID += product.tierDictionary[uWager][0];
                        break;
                    }
                
                case "wild_balls":
                    {
                        productID += product.tierDictionary[uWager][0];
                        break;
                    }
                case "extra_balls":
                    {
                        // For example, one extra ball and one extra daub already bought gives
                        // index 2, which selects the third entry of the wager's row.
                        productID += product.tierDictionary[uWager][boostsModel.numberOfExtraBallsPurchased + boostsModel.numberOfExtraDaubsPurchased];
                        break;
                    }
                case "single_daub":
                    {
                        // Unlike the other boosts, this row is keyed by the bet per card alone,
                        // not by the total wager.
                        productID += product.tierDictionary[gameModel.betPerCard][boostsModel.numberOfSingleDaubsPurchased];
                        break;
                    }
                case "extra_daubs":
                    {
                        productID += product.tierDictionary[uWager][boostsModel.numberOfExtraBallsPurchased];
                        break;
                    }
                default:
                    {
                        // Callers treat a null return as "no product" and report failure.
                        return null;
                    }
            }

            return productID;
        }
    }
}
