/*
 * Bingo pattern data: each Pattern has an id, a type string matching one of the standard, extra or
 * bonus constants, and an overlay grid of integers; PatternsVO wraps the list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace com.norvedor.videobingo {
	public class Pattern {
		public const string PATTERN_TYPE_STANDARD = "standard";
		public const string PATTERN_TYPE_EXTRA = "extra";
		public const string PATTERN_TYPE_BONUS = "bonus";
		public int patternId { get; set; }
		public List<List<int>> overlay { get; set; }
		public string patternType { get; set; }

		/// <summary>
		/// Prints the overlay row by row, e.g. [[1,0],[0,1]] gives {[1, 0],[0, 1],} with a trailing
		/// comma; a null overlay throws.
		/// </summary>
		public override string ToString () {
			var sb = new StringBuilder();
			sb.Append ("{");
			foreach (var row in this.overlay) {
				sb.Append ("[");
				sb.Append (string.Join (", ", row.Select(i => (i).ToString()).ToArray ()));
				sb.Append ("],");
			}
			sb.Append ("}");
			return string.Format ("[Pattern: patternType={0}, patternId={1}, overlay={2}]", patternType, patternId, sb.ToString ());
		}
	}
	public class PatternsVO {
		public List<Pattern> patterns { get; set; }
	}
}
