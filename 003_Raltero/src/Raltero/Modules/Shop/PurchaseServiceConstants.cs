/*
 * Holds string keys for the credit-currency feature flag, the store category and the credit store.
 */
using UnityEngine;

namespace Raltero.Modules.Shop
{
    public class PurchaseServiceConstants : MonoBehaviour
	{
		public const string CreditCurrencyFeatureConfig = "credits.isEnabled";
    	public const string StoreCategoryIdKey = "store.categoryKey";
    	public const string CreditStoreKey = "casino.default.credit.shop";
	}
}
