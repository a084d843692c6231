/*
 * Defines the separators and markers of a symbol-combination string and gives helpers to split and
 * test it. For example, "A,B-*-!C" splits into reels "A,B", "*" and "!C", and the first reel
 * splits into "A" and "B".
 */
using UnityEngine;

namespace MechanicsLib.Slots.AsteroidBelt
{
	public static class SymbolCombinationParser
	{
		public const string REEL_SEPARATOR = "-";
        public const string SYMBOL_SEPARATOR = ",";
		public const string WILDCARD = "*";
		public const string NON_BLANK_WILDCARD = "#";

		public const string FULL_STACK = "F$"; 
		public const string NOT = "!";

		public static string[] GetCombinationsPerReel(string reelCombinations)
		{
			// Only the first character of the separator constant is used for splitting.
			return reelCombinations.Split(REEL_SEPARATOR.ToCharArray()[0]);
		}

		public static string[] GetSymbolsPerCombination(string symbolCombinations)
		{
			return symbolCombinations.Split(SYMBOL_SEPARATOR.ToCharArray()[0]);
		}

		public static bool IsNot(string symbol)
		{
			// Any string containing "!" anywhere counts as negated, not just one starting with it.
			return symbol.Contains(NOT);
		}

		public static string RemoveNot(string symbol)
		{
			return symbol.Replace(NOT, string.Empty);
		}

		public static bool IsAny(string symbol)
		{
			// An exact match is required, so "*" with surrounding spaces does not count.
			return symbol.Equals(WILDCARD);
		}
		
		public static bool IsAnyButBlank(string symbol)
		{
			return symbol.Equals(NON_BLANK_WILDCARD);
		}
	}
}
