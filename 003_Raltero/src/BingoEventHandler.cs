/// <summary>
/// A listener's handler as the BingoEventManager keeps it; true stops the event going to later listeners.
/// </summary>
public delegate bool BingoEventHandler(IBingoEvent evt);
