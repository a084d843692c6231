/*
 * Built-in asset tables for the puzzle metagame. A static constructor fills eleven puzzle entries,
 * each with six image names and a shared background name, and eleven badge entries, each with an
 * image name and display name. The getters index those lists directly, and the size helpers define
 * a 2 by 3 grid, giving six pieces per puzzle to match the six images, and one map location per
 * puzzle.
 */
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta.collection1
{
    /// <summary>
    /// Static assets for one puzzle: piece image names, a background name and its node config.
    /// </summary>
    public class PuzzleStaticData
    {
		public List<string> images { get; set; }
		public string bgImage { get; set; }
		public CollectionNode config { get; set; }

		/// <summary>
		/// config starts as an empty CollectionNode so it is never null on a new instance; images
		/// and bgImage stay null until assigned.
		/// </summary>
		public PuzzleStaticData()
		{
			config = new CollectionNode();	
		}
    }

	/// <summary>
	/// Image name and display name of one badge reward.
	/// </summary>
	public class BadgeRewardStaticData
	{
		public string badgeImg { get; set; }
		public string name { get; set; }

		public BadgeRewardStaticData()
		{
		}
	}

	public static class CollectionStaticData
	{
		/// <summary>
		/// Filled once by the static constructor and only read afterwards; the getters return the
		/// stored instances, so changing a returned object changes it for every later caller.
		/// </summary>
		private static List<PuzzleStaticData> _puzzleList;
		private static List<BadgeRewardStaticData> _badgeRewardList;  


		/// <summary>
		/// Runs once before the first use of any member, so every getter sees both lists already
		/// filled.
		/// </summary>
		static CollectionStaticData()
		{
			InitPuzzleData();
			InitBadgeRewardList();
		}

		/// <summary>
		/// Eleven entries at indexes 0 to 10; Badge_01 sits at index 0, so the number in each name
		/// is the index plus one.
		/// </summary>
		private static void InitBadgeRewardList()
		{
			_badgeRewardList = new List<BadgeRewardStaticData>();
			BadgeRewardStaticData data = new BadgeRewardStaticData();
			data.badgeImg = "Badge_01";
			data.name = "Badge 1";
			_badgeRewardList.Add(data);
			data = new BadgeRewardStaticData();
			data.badgeImg = "Badge_02";
			data.name = "Badge 2";
			_badgeRewardList.Add(data);
			data = new BadgeRewardStaticData();
			data.badgeImg = "Badge_03";
			data.name = "Badge 3";
			_badgeRewardList.Add(data);
			data = new BadgeRewardStaticData();
			data.badgeImg = "Badge_04";
			data.name = "Badge 4";
			_badgeRewardList.Add(data);
			data = new BadgeRewardStaticData();
			data.badgeImg = "Badge_05";
			data.name = "Badge 5";
			_badgeRewardList.Add(data);
			data = new BadgeRewardStaticData();
			data.badgeImg = "Badge_06";
			data.name = "Badge 6";
			_badgeRewardList.Add(data);
			data = new BadgeRewardStaticData();
			data.badgeImg = "Badge_07";
			data.name = "Badge 7";
			_badgeRewardList.Add(data);
			data = new BadgeRewardStaticData();
			data.badgeImg = "Badge_08";
			data.name = "Badge 8";
			_badgeRewardList.Add(data);
			data = new BadgeRewardStaticData();
			data.badgeImg = "Badge_09";
			data.name = "Badge 9";
			_badgeRewardList.Add(data);
			data = new BadgeRewardStaticData();
			data.badgeImg = "Badge_10";
			data.name = "Badge 10";
			_badgeRewardList.Add(data);
			data = new BadgeRewardStaticData();
			data.badgeImg = "Badge_11";
			data.name = "Badge 11";
			_badgeRewardList.Add(data);
		}

		/// <summary>
		/// Eleven puzzles at indexes 0 to 10; puzzle n (counting from 1) uses names Puzzle_nn_01 to
		/// Puzzle_nn_06, one per cell of the 2 by 3 grid, all on the same background name.
		/// </summary>
		private static void InitPuzzleData()
		{
			_puzzleList = new List<PuzzleStaticData>();

			PuzzleStaticData data = new PuzzleStaticData();
			data.images = new List<string>{ "Puzzle_01_01", "Puzzle_01_02", "Puzzle_01_03", "Puzzle_01_04", "Puzzle_01_05", "Puzzle_01_06" };
			data.bgImage = "Map Screen BG";
			_puzzleList.Add(data);
			data = new PuzzleStaticData();
			data.images = new List<string>{ "Puzzle_02_01", "Puzzle_02_02", "Puzzle_02_03", "Puzzle_02_04", "Puzzle_02_05", "Puzzle_02_06" };
			data.bgImage = "Map Screen BG";
			_puzzleList.Add(data);
			data = new PuzzleStaticData();
			data.images = new List<string>{ "Puzzle_03_01", "Puzzle_03_02", "Puzzle_03_03", "Puzzle_03_04", "Puzzle_03_05", "Puzzle_03_06" };
			data.bgImage = "Map Screen BG";
			_puzzleList.Add(data);
			data = new PuzzleStaticData();
			data.images = new List<string>{ "Puzzle_04_01", "Puzzle_04_02", "Puzzle_04_03", "Puzzle_04_04", "Puzzle_04_05", "Puzzle_04_06" };
			data.bgImage = "Map Screen BG";
			_puzzleList.Add(data);
			data = new PuzzleStaticData();
			data.images = new List<string>{ "Puzzle_05_01", "Puzzle_05_02", "Puzzle_05_03", "Puzzle_05_04", "Puzzle_05_05", "Puzzle_05_06" };
			data.bgImage = "Map Screen BG";
			_puzzleList.Add(data);
			data = new PuzzleStaticData();
			data.images = new List<string>{ "Puzzle_06_01", "Puzzle_06_02", "Puzzle_06_03", "Puzzle_06_04", "Puzzle_06_05", "Puzzle_06_06" };
			data.bgImage = "Map Screen BG";
			_puzzleList.Add(data);
			data = new PuzzleStaticData();
			data.images = new List<string>{ "Puzzle_07_01", "Puzzle_07_02", "Puzzle_07_03", "Puzzle_07_04", "Puzzle_07_05", "Puzzle_07_06" };
			data.bgImage = "Map Screen BG";
			_puzzleList.Add(data);
			data = new PuzzleStaticData();
			data.images = new List<string>{ "Puzzle_08_01", "Puzzle_08_02", "Puzzle_08_03", "Puzzle_08_04", "Puzzle_08_05", "Puzzle_08_06" };
			data.bgImage = "Map Screen BG";
			_puzzleList.Add(data);
			data = new PuzzleStaticData();
			data.images = new List<string>{ "Puzzle_09_01", "Puzzle_09_02", "Puzzle_09_03", "Puzzle_09_04", "Puzzle_09_05", "Puzzle_09_06" };
			data.bgImage = "Map Screen BG";
			_puzzleList.Add(data);
			data = new PuzzleStaticData();
			data.images = new List<string>{ "Puzzle_10_01", "Puzzle_10_02", "Puzzle_10_03", "Puzzle_10_04", "Puzzle_10_05", "Puzzle_10_06" };
			data.bgImage = "Map Screen BG";
			_puzzleList.Add(data);
			data = new PuzzleStaticData();
			data.images = new List<string>{ "Puzzle_11_01", "Puzzle_11_02", "Puzzle_11_03", "Puzzle_11_04", "Puzzle_11_05", "Puzzle_11_06" };
			data.bgImage = "Map Screen BG";
			_puzzleList.Add(data);
		}

		/// <summary>
		/// Direct list index, so ids outside 0 to 10 throw ArgumentOutOfRangeException.
		/// </summary>
		public static BadgeRewardStaticData GetBadgeRewardStaticData(int id)
		{
			return _badgeRewardList[id];
		}

		/// <summary>
		/// As with badges, ids must be 0 to 10 or the list index throws.
		/// </summary>
		public static PuzzleStaticData GetPuzzleStaticData(int id)
		{
			return _puzzleList[id];
		}

		/// <summary>
		/// Returns 11, the number of entries added in InitPuzzleData.
		/// </summary>
		public static int GetMaxPuzzleCount()
		{
			return _puzzleList.Count;
		}

		public static int SizeRow()
		{
			return 2;
		}

		public static int SizeCol()
		{
			return 3;
		}

		/// <summary>
		/// 2 rows times 3 columns gives 6, the number of image names in each puzzle entry.
		/// </summary>
		public static int PiecesPerPuzzle()
		{
			return SizeRow () * SizeCol ();
		}

		/// <summary>
		/// One map location per puzzle, so this equals GetMaxPuzzleCount, which is 11.
		/// </summary>
		public static int MaxMaplocations()
		{
			return GetMaxPuzzleCount ();
		}
	}
}
