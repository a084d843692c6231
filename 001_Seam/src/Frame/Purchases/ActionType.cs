namespace Frame.Purchases
{
   /// <summary>
   /// Kind of promotional action applied to a product; NONE is the first member and so the default
   /// value.
   /// </summary>
   public enum ActionType
   {
      NONE,
      DISCOUNT,
      FIXED_AMOUNT,
      BONUS,
      // Value is a percentage added on top, e.g. 100 doubles the amount
      MULTIPLY,
      MultiplyPercentage = MULTIPLY
   }
}
