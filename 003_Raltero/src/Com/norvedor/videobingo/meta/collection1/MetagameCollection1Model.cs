/*
 * Holds the puzzle metagame state shared by its commands: which puzzle is current and which is
 * open, puzzle and map progress, the server result and node config, and the flags that gate taps,
 * saving and node completion. Level lookups search the configured tile nodes by id.
 */
using UnityEngine;

namespace com.norvedor.videobingo.meta.collection1
{
    public class MetagameCollection1Model : MetagameModel
    {
        /// <summary>
        /// Used as the index into both puzzleSetData.puzzlesData and mapData.locationsData.
        /// </summary>
        public int currentPuzzleId { get; set; }
		public int openPuzzleId { get; set; }
		public PuzzleCollectionData puzzleSetData { get ; set; }
		public MapData mapData { get; set; }
		public MetagameCollection1SpinResultVO resultVO { get; set; }
		public VBCollectionMiniGameEngine configData { get; set; }
		public NodeProgressionScreenInfo screenInfo { get; set; }
		public bool initDone { get; set; }
		public bool metagameComplete { get; set; }
		public bool currentPuzzleSolved { get; set; }
		public bool swapInProgress { get; set; }
		public bool isInitDataReceived { get; set; }
		//in fullmap
		public int markerPosId { get; set; }

        public MetagameCollection1Model()
        {
			puzzleSetData = new PuzzleCollectionData();
			mapData = new MapData();
			screenInfo = new NodeProgressionScreenInfo(0, 0);
			metagameComplete = false;
			currentPuzzleSolved = false;
			// -1 means no puzzle panel is open; ShowPuzzlePanelCommand sets it and
			// PuzzlePanelClosedCommand resets it.
			openPuzzleId = -1;
			swapInProgress = false;
			isInitDataReceived = false;
			markerPosId = -1;
        }

		/// <summary>
		/// Clears the base completion flag and the solved flag so the next node starts unsolved;
		/// metagameComplete is not touched here.
		/// </summary>
		public override void ResetOnNodeComplete()
		{
			isMetaGameComplete = false;
			currentPuzzleSolved = false;
		}

		public override void ResetOnSave()
		{
		}


		/// <summary>
		/// Linear search by node id, returning 0 when no tile node matches; configData must be set
		/// before calling.
		/// </summary>
		public override int GetCollectiblesRequiredForLevel(int level)
		{
			foreach (CollectionNode node in configData.tileNodes)
			{
				{
					if (node.id == level)
					{
						return node.collectiblesRequired;
					}
				}
			}
			return 0;
		}

		public CollectionNode GetNodeDataForLevel ( int level)
		{
			foreach ( CollectionNode node in configData.tileNodes)
			{
				if ( node.id == level)
				{
					return node;
				}
			}
			return null;
		}
    }
}
