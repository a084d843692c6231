/// <summary>
/// How a CoroutineHandle runs against the other handles of its owner: on its own alongside them,
/// or queued after them.
/// </summary>
public enum SequenceType
{
	Parallel,
	Sequential
}
