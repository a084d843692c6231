/*
 * Read-only payload pointing at a Unity UI Text label, with flags for adding the label and for a
 * short format.
 */
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
  public class JackpotPayoutVO
  {
    private Text label;
    private bool addLabel;
    private bool shortFormat;


    public Text _Label
    {
      get { return label; }
    }

    public bool _AddLabel
    {
      get { return addLabel; }
    }

    public bool _ShortFormat
    {
      get { return shortFormat; }
    }

    /// <summary>
    /// shortFormat is false when omitted.
    /// </summary>
    public JackpotPayoutVO(Text label, bool addLabel, bool shortFormat=false)
    {
      this.label = label;
      this.addLabel = addLabel;
      this.shortFormat = shortFormat;
    }
  }
}
