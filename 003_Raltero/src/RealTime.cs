using System.Diagnostics;

/// <summary>
/// Seconds on a steady clock that starts at 0 when the app starts. Changing the device date does
/// not move it, so CurrentTime adds the server offset to it.
/// </summary>
public static class RealTime
{
	private static readonly Stopwatch Clock = Stopwatch.StartNew();

	public static double TimeNow
	{
		get { return Clock.Elapsed.TotalSeconds; }
	}
}
