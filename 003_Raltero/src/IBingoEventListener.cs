/// <summary>
/// Receives events from the BingoEventManager. Returning true stops the event going to later listeners.
/// </summary>
public interface IBingoEventListener
{
	bool HandleEvent(IBingoEvent evt);
}
