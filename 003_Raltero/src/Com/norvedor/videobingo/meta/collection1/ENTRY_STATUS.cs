using UnityEngine;

namespace com.norvedor.videobingo.meta.collection1 
{
	/// <summary>
	/// None is implicitly 0 and Locked is set to 0, so the two are the same value. Unlocked to
	/// Completed are 1 to 3 and MaxEntries is 4.
	/// </summary>
	public enum ENTRY_STATUS
	{
		None,
		Locked = 0,		// greyed out non-clickable .
		Unlocked,	// available to click
		InProgress,	// not yet complete
		Completed,	// complete

		MaxEntries
	}
}
