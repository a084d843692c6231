/*
 * Play-again dialog payload with the same shape as GameOverDialogVO: header, info text, coin
 * balance, winner flag, bingo flag and payouts keyed by string. Values other than HasBingo are
 * read-only after construction, and HasBingo keeps a public setter.
 */
using System.Collections.Generic;

namespace com.norvedor.videobingo
{
  public class PlayAgainDialogVO : DialogVO
  {
    private string _header;
    private string _info;
    private long _coinBalance;
    private bool _isWinner;
    private Dictionary<string, BingoPayoutVO> _bingoPayouts;

    public string Header { get { return _header; } }
    public string Info { get { return _info; } }
    public long CoinBalance { get { return _coinBalance; } }
    public bool IsWinner { get { return _isWinner; } }
    public bool HasBingo { get; set; }
    public Dictionary<string, BingoPayoutVO> BingoPayouts { get { return _bingoPayouts; } }

    /// <summary>
    /// The payouts dictionary is stored by reference, so the caller's later changes are visible
    /// through BingoPayouts.
    /// </summary>
    public PlayAgainDialogVO(string type, string header, string info, long coinBalance, bool isWinner, bool inHasBingo, Dictionary<string, BingoPayoutVO> bingoPayouts)
    {
      this.type = type;
      this._header = header;
      this._info = info;
      this._coinBalance = coinBalance;
      this._isWinner = isWinner;
      this.HasBingo = inHasBingo;
      this._bingoPayouts = bingoPayouts;
    }

  }
}
