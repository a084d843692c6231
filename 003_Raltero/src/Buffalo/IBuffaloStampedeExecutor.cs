using System;

namespace Buffalo
{
	/// <summary>
	/// Plays the buffalo stampede and reports back through Completed when it ends.
	/// </summary>
	public interface IBuffaloStampedeExecutor
	{
		/// <summary>
		/// Minimum win multiplier (win over total bet) that triggers a stampede.
		/// </summary>
		int StampedeThreshold { get; set; }

		void ShowBuffalos(int count);
		event Action Completed;
	}
}
