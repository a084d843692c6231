namespace Frame.Utils
{
   /// <summary>
   /// Formats for displaying coin amounts; the comments show example output.
   /// </summary>
   public enum CoinFormat
   {
      Plain,
      //90.2M, 2.6K, 43
      M_K_C,
      // 460.000 (descarto millones)
      PlainOver10K,
      // 754.22M, 860.000, 43
      CommaOver10KWithMillionsShortHand,
      Commas,
      B_M_K_C,
      TenT_TenB_TenM_TenK_C,
      T_B_M_K_C,
      B_M,
      // 2.65K, 754.22M with the decimals asked for
      SuffixDecimals,
      // 90.2M, 860,000
      Millions,
      // 754,220,000 in full
      Extended
   }
}
