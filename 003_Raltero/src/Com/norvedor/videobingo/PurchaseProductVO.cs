/*
 * Purchasable boost catalogue. PurchaseProductVO lists products, each named by a boost name such
 * as the constants below and holding tiers per bet value, with two lookups from a long key to
 * integer lists. PurchaseProductInfo separately records one purchase as an id, a price and a
 * transaction id.
 */
using System.Collections.Generic;

namespace com.norvedor.videobingo {
	public class PurchaseProduct {
		public string boostName { get; set; }
		public string productRoot { get; set; }
		public List<PurchaseTier> purchaseTiers { get; set; }
		public const string BOOST_NAME_EXTRADAUBS = "extra_daubs";
		public const string BOOST_NAME_SINGLEDAUB = "single_daub";
		public const string BOOST_NAME_EXTRABALLS = "extra_balls";
		public const string BOOST_NAME_COMBOPACK = "combo_pack";
		public const string BOOST_NAME_EXTRAPATTERNS = "extra_patterns";
		public const string BOOST_NAME_BONUSPATTERNS = "bonus_patterns";
		public const string BOOST_NAME_WILDBALLS = "wild_balls";
		/// <summary>
		/// Both map a long key to an integer list, the same shape as tierValues and
		/// creditTierValues in PurchaseTier.
		/// </summary>
		public Dictionary<long, List<int>> tierDictionary { get; set; }
		public Dictionary<long, List<int>> creditTierDictionary { get; set; }
	}
	public class PurchaseTier {
		public int betValue { get; set; }
		public List<int> tierValues { get; set; }
		public List<int> creditTierValues { get; set; }
	}

	public class PurchaseProductVO {
		public List<PurchaseProduct> purchaseProducts { get; set; }
	}

	public class PurchaseProductInfo {
		public string Id { get; set; }
		public double Price { get; set; }
		public string TransactionId { get; set; }

		/// <summary>
		/// transactionId is an empty string rather than null when omitted.
		/// </summary>
		public PurchaseProductInfo(string id, double price, string transactionId = "") {
			this.Id = id;
			this.Price = price;
			this.TransactionId = transactionId;
		}
	}
}
