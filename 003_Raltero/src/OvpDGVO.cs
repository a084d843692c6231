/// <summary>
/// An immutable pair of a winning message and a game message, both set once in the constructor.
/// </summary>
public class OvpDGVO
{
	private string _winningMsg;
	private string _gameMsg;
	public OvpDGVO (string winningMsg, string gameMsg)
	{
		_winningMsg = winningMsg;
		_gameMsg = gameMsg;
	}
	public string GameMsg {
		get {
			return _gameMsg;
		}
	}
	public string WinningMsg {
		get {
			return _winningMsg;
		}
	}
}
