/*
 * Immutable pair of the double game's winning message and game message, set once in the
 * constructor.
 */
using UnityEngine;

public class DwPokerDGVO
{
    string _winningMsg;
    string _gameMsg;
    public  DwPokerDGVO( string winningMsg, string gameMsg)
    {
        _winningMsg = winningMsg;
        _gameMsg = gameMsg;
    }
    public  string GameMsg { get { return _gameMsg; } }
    public  string WinningMsg { get { return _winningMsg; } }
    
}
