/*
 * Dialog payload for a big win, pairing the dialog type with its text.
 */
namespace com.norvedor.videobingo
{
  public class BigWinDialogVO : DialogVO
  {
    public string _BigWinText { get; set; }

    public BigWinDialogVO(string inType, string inBigWinText)
    {
      type = inType;
      _BigWinText = inBigWinText;
    }
  }
}
