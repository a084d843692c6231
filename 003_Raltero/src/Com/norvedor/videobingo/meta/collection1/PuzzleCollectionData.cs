/*
 * Per-puzzle progress: each PuzzleData holds a piece order, static assets, a status and an isNew
 * flag, and PuzzleCollectionData keeps the list of puzzles plus the currently selected piece.
 */
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta.collection1
{
	public class PuzzleData
	{
		public int id { get; set; }
		/// <summary>
		/// Slot i is in place when order[i] == i; the puzzle is solved when that holds for every
		/// slot.
		/// </summary>
		public List<int> order { get; set; }
		public PuzzleStaticData staticData { get; set; }
		public ENTRY_STATUS status { get; set; }
		public bool isNew { get; set; }

		public PuzzleData()
		{
		}
	}

	public class PuzzleCollectionData
    {
		public List<PuzzleData> puzzlesData { get; set; }
		/// <summary>
		/// -1 means no piece is selected.
		/// </summary>
		public int clickedPcId { get; set; }

		public PuzzleCollectionData()
		{
			puzzlesData = new List<PuzzleData>();
			clickedPcId = -1;
		}
    }
}
