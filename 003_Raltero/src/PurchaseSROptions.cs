/*
 * Adds one SRDebugger button that builds a hard-coded virtual currency product and runs it through
 * the interactive purchase flow, logging the result.
 */
using System.ComponentModel;
using System.Collections.Generic;
using Frame;
using Frame.AssetLoading;
using Frame.Debugger;
using Frame.Purchases;
using UnityEngine;

public class PurchaseSROptions : SROptions
{
    private static readonly PurchaseSROptions instance = new PurchaseSROptions();

    //-----------------------
    // Getter and Setter
    //-----------------------
    
    [RuntimeInitializeOnLoadMethod]
	private static void RegisterOptions()
	{
		SRDebug.Instance.AddOptionContainer(instance);
	}

	[Category("Purchase")]
	[DisplayName("Test single purchase")]
	public void PurchaseSingleProduct()
	{
		// Both services are resolved fresh from the container on every press.
		IAssetLoadingService assetLoader = SRFrameUtil.GetContainer().Resolve<IAssetLoadingService>();
		IInteractivePurchaseService purchaseService = SRFrameUtil.GetContainer().Resolve<IInteractivePurchaseService>();

		string id = "GrandTokensOption6";
		string displayName = "GrandTokensOption6";
	    List<ProductPrice> productPrices = new List<ProductPrice> {
            new ProductPrice(ProductPrice.CurrencyType.MONEY, ProductPrice.ISO_4217_CODE_DOLLAR , 4.489999771118164)
	    };
		// The same native product id is listed for all three stores.
		List<NativeStoreProductId> nativeStoreProductIds = new List<NativeStoreProductId> {
			new NativeStoreProductId("dev_4_8675309120724205302_4", "APP_STORE"),
			new NativeStoreProductId("dev_4_8675309120724205302_4", "GOOGLE_PLAY"),
			new NativeStoreProductId("dev_4_8675309120724205302_4", "AMAZON")
		};
		Dictionary<string, object> metaData = new Dictionary<string, object> {
			{ VirtualCurrencyProduct.Attributes.BalanceAmount, 15000000 }
		};

		VirtualCurrencyProduct purchasable = new VirtualCurrencyProduct( id, displayName, productPrices, nativeStoreProductIds, metaData);

		// Each press creates a new ProductArt GameObject in the open scene and passes it, between
		// fixed texts, to the purchase service.
		purchaseService.PurchaseItem(
			purchasable,
			"Purchase this product!", 
			"Buy this product now!",
			new GameObject("ProductArt"),
			"this is the footnote",
			"You got a new product!",
			delegate(string transactionId)
			{
				// The callbacks only log: this one receives a transaction id, the next receives
				// nothing, and the last receives an error string.
				Debug.Log("Product purchased: "+transactionId);
			}, 
			delegate
			{
				Debug.Log("product cancelled");
			},
			delegate(string error)
			{
				Debug.Log("product purchase error: "+error);
			},
			"Cancel"
		);
	}
}
