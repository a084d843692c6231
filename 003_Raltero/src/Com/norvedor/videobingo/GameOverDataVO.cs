/*
 * End-of-game payload: whether play continues, total payout, token balance, animation duration, a
 * bingo flag, an integer type and payouts keyed by string. The three constructors cover amounts
 * without payouts, no amounts, and amounts with payouts.
 */
using System.Collections.Generic;

namespace com.norvedor.videobingo
{
  public class GameOverDataVO : DataVO
  {
    public bool isContinue { get; set; }
    public long totalPayout { get; set; }
    public long tokenBalance { get; set; }
    public float animDuration { get; set; }
    public bool hasBingo { get; set; }
    public int type { get; set; }
    public Dictionary<string, BingoPayoutVO> bingoPayouts { get; set; }

    /// <summary>
    /// Leaves bingoPayouts null; no constructor sets hasBingo, so it stays false until assigned.
    /// </summary>
    public GameOverDataVO(bool isPhone, bool isContinue, long totalPayout, float animDuration, long tokenBalance, int type)
    {
      this.isPhone = isPhone;
      this.isContinue = isContinue;
      this.totalPayout = totalPayout;
      this.tokenBalance = tokenBalance;
      this.animDuration = animDuration;
      this.type = type;
    }

    /// <summary>
    /// Sets payout and balance to zero explicitly; bingoPayouts stays null.
    /// </summary>
    public GameOverDataVO(bool isPhone, bool isContinue, float animDuration, int type)
    {
      this.isPhone = isPhone;
      this.isContinue = isContinue;
      this.totalPayout = 0;
      this.tokenBalance = 0;
      this.animDuration = animDuration;
      this.type = type;
    }

    /// <summary>
    /// Keeps the dictionary reference as given, so the caller's later changes show through
    /// bingoPayouts.
    /// </summary>
    public GameOverDataVO(bool isPhone, bool isContinue, long totalPayout, float animDuration, long tokenBalance,int type, Dictionary<string, BingoPayoutVO> bingoPayouts)
    {
      this.isPhone = isPhone;
      this.isContinue = isContinue;
      this.totalPayout = totalPayout;
      this.tokenBalance = tokenBalance;
      this.animDuration = animDuration;
      this.type = type;
      this.bingoPayouts = bingoPayouts;
    }

  }
}
