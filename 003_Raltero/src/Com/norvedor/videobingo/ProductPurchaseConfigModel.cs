/*
 * Holds purchasable boost products and indexes them by boostName. Both load methods set
 * vo.purchaseProducts and run Init, which builds each product's bet-value lookups and the name
 * index that GetProductByName reads.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.norvedor.videobingo
{
    public class ProductPurchaseConfigModel : VBModel
    {
        public PurchaseProductVO vo = new PurchaseProductVO();
        private Dictionary<string, PurchaseProduct> productsByName;

        public ProductPurchaseConfigModel()
        {
            productsByName = new Dictionary<string, PurchaseProduct>();
        }

        public void LoadDataFromString(string data)
        {
            var settings = new JsonSerializerSettings();
            settings.MissingMemberHandling = MissingMemberHandling.Ignore;
            vo.purchaseProducts = JsonConvert.DeserializeObject<List<PurchaseProduct>>(data);
            Init();
        }

        public void LoadDataFromList(List<PurchaseProduct> productList)
        {
            vo.purchaseProducts = productList;
            Init();
        }

        private void Init()
        {
            // Clearing first makes a reload replace the name index rather than add to it.
            productsByName.Clear();
            foreach (var product in vo.purchaseProducts)
            {
                // Maps each tier's betValue to its tierValues; Dictionary.Add throws
                // ArgumentException if two tiers of one product share a betValue.
                product.tierDictionary = new Dictionary<long, List<int>>();
                foreach (PurchaseTier tier in product.purchaseTiers) {
                    product.tierDictionary.Add(tier.betValue, tier.tierValues);
                }

                // Same keys as tierDictionary, but mapped to creditTierValues.
                product.creditTierDictionary = new Dictionary<long, List<int>>();
                foreach (PurchaseTier tier in product.purchaseTiers) {
                    product.creditTierDictionary.Add(tier.betValue, tier.creditTierValues);
                }

                // The first product with a given boostName is kept; later ones with the same name
                // are skipped from the index but still get their tier dictionaries.
                if (!productsByName.ContainsKey(product.boostName))
                {
                    productsByName.Add(product.boostName, product);
                }
            }
        }

        public PurchaseProduct GetProductByName(string boostName)
        {
            // Returns null for a name with no product.
            if (!productsByName.ContainsKey(boostName))
            {
                return null;
            }
            return productsByName[boostName];
        }
    }
}
