/// <summary>
/// An event sent through the BingoEventManager. Listeners subscribe by the name GetName returns.
/// </summary>
public interface IBingoEvent
{
	string GetName();
	object GetData();
}
