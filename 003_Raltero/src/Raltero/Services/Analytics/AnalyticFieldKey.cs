/*
 * Holds constant string keys used as field names in analytic events for bet size, win size, meta
 * values, and credits balance and adjustment.
 */
namespace Raltero.Services.Analytics {
  public static class AnalyticFieldKey {
    public const string BetSize = "betSize";
    public const string WinSize = "winSize";
    public const string MetaType = "metaType";
    public const string Meta1MultiplierValue = "meta1_multValue";
    public const string Meta2PackCount = "meta2_packCount";
    public const string RALTEROCreditsBalance = "raltero_credits_balance";
    public const string RALTEROCreditsAdjustment = "raltero_credits_adjustment";
  }
}
