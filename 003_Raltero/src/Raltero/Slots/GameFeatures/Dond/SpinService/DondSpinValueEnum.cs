namespace Raltero.Slots.GameFeatures.Dond.SpinService {
  /// <summary>
  /// Spin data keys. The member names must match the server keys exactly.
  /// </summary>
  public enum DondSpinValueEnum {
    // note, you're getting paged keyed by substringOnfete where fete is 2.4, 2.5,2.6 so that's basically your key (slot pos)
    bonusCaseWinOrder,
    bonusCaseWin, // you're getting jackpot id keyed by that for your wins
    dondGame // which game dialog you're getting when you win 
  }
}
