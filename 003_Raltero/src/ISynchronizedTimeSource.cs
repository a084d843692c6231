/// <summary>
/// A shared clock that synchronized movers and recorded playbacks read instead of Time.time.
/// </summary>
public interface ISynchronizedTimeSource
{
	float time { get; }
}
