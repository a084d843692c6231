/*
 * Pay table entry: an id, an untyped symbol value and per-pattern-count multipliers; the match
 * names are static fields, not constants, so they are assignable.
 */
using System.Collections.Generic;

namespace com.norvedor.videobingo {
	public class PayTableVO {
		public static string NORMAL_MATCH = "StandardMatch";
		public static string BONUS_MATCH = "BonusMatch";
		public static string EXTRA_MATCH = "ExtraMatch";

		public string id {get;set;}
		public object sym {get;set;}
		public List<int> patternCountMultiplier { get; set; }
	}
}
