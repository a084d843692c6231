using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
	/// <summary>
	/// Carries the big-win text for the share dialog (BigWinShareCommand).
	/// </summary>
	public class BigWinShareSignal : Signal<string>
	{
	}
}
