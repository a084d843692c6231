namespace Frame.Progressions
{
	/// <summary>
	/// Builds, stores and clears a map for each progression id. Clear removes all of them at once.
	/// </summary>
	public interface IProgressionMapsModel
	{
		/// <summary>
		/// Create a map with the content of a progression and store it
		/// </summary>
		void CreateProgressionMap(string progressionID);

		/// <summary>
		/// Clear a particular progression by id
		/// </summary>
		void ClearMap(string progressionID);

		/// <summary>
		/// Return the map of a progression
		/// </summary>
		ProgressionMap GetMap(string progressionID);
		
		void Clear();
	}
}
