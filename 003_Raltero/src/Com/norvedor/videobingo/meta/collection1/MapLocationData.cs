/*
 * Map state as a list of location entries, each pairing an id with an ENTRY_STATUS;
 * PuzzleCompleteCommand indexes locationsData by the current puzzle id.
 */
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta.collection1
{
    public class MapLocationData
    {
        public MapLocationData()
        {
        }

		public int id { get; set; }
		public ENTRY_STATUS status { get; set; }
    }

	public class MapData
	{
		public List<MapLocationData> locationsData { get; set; }

		public MapData()
		{
			locationsData = new List<MapLocationData>();
		}
	}
}
