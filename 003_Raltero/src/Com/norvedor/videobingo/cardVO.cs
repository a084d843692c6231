/*
 * One bingo card held as a grid of number strings, plus a grid of collectible integers, with an
 * integer conversion and a string dump.
 */
using System.Collections.Generic;
using System.Linq;

namespace com.norvedor.videobingo {
	public class CardVO {
		public List<List<string>> card { get; set; }
		public List<List<int>> collectibles { get; set; }
		/// <summary>
		/// Converts row by row, so empty or null cells become -1, e.g. ["5",""] gives [5,-1];
		/// non-numeric text throws FormatException and out-of-range numbers throw
		/// OverflowException.
		/// </summary>
		public List<List<int>> GetCardDataAsInt () {
			var cardList = new List<List<int>>();
			foreach (var row in this.card) {
				var cardRow = new List<int>();
				cardList.Add(cardRow);
				foreach (var elem in row) {
					if(!string.IsNullOrEmpty(elem)) {
						cardRow.Add(int.Parse(elem));
					} else {
						cardRow.Add(-1);
					}
				}
			}
			return cardList;
		}
		/// <summary>
		/// card and collectibles must both be non-null, or Select throws; e.g. card [["1","2"]] and
		/// collectibles [[0,3]] give {card:[1,2], collectibles:[0,3]}.
		/// </summary>
		public override string ToString () {
			var cardStr = card.Select (c => "[" + string.Join (",", c.ToArray ()) + "]"); // turns each dataset into a string
			var collectiblesStr = collectibles.Select (c => "[" + string.Join (",", c.Select (i => i.ToString ()).ToArray ()) + "]");
			return string.Format ("{{card:{0}, collectibles:{1}}}", string.Join (", ", cardStr.ToArray ()), string.Join (", ", collectiblesStr.ToArray ()));
		}
	}
}
