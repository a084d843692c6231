/*
 * Opens the help screen through BingoGameControl when HelpPressed is called.
 */
using UnityEngine;

public class BingoHelpButton : UIButton, IBingoEventListener
{
    public void HelpPressed()
    {
        BingoGameControl.Instance.ShowHelp(null, null);
    }

    /// <summary>
    /// Registers for no events and ignores any it is given.
    /// </summary>
    public bool HandleEvent(IBingoEvent evt)
    {
        return false;
    }

    public bool CleanupListeners()
    {
        return true;
    }
}
