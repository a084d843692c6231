/*
 * A mutable price made of a currency kind, a currency code and an amount.
 */
namespace Frame.Purchases
{
    public class ProductPrice
    {
        public enum CurrencyType
        {
            REAL,
            VIRTUAL,
            /// <summary>
            /// MONEY shares REAL's underlying value, so the two compare equal and either name
            /// matches in a switch.
            /// </summary>
            MONEY = REAL
        }

        public const string ISO_4217_CODE_DOLLAR = "USD";
        
        public CurrencyType currencyType;
        public string currencyCode;
        public double amount;

        public ProductPrice(CurrencyType currencyType, string currencyCode, double amount)
        {
            this.currencyType = currencyType;
            this.currencyCode = currencyCode;
            this.amount = amount;
        }
    }
}
