/*
 * Groups string constants for dialog types, render types, action types and an action value, plus
 * two test endpoint URLs.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{
	public class DialogTypes
	{
		public const string GenericDialog1 = "genericpopup1";
		public const string GenericDialog2 = "genericpopup2";
	}

	public class DialogRenderTypes
	{
		public const string Overlay = "Overlay";
		/// <summary>
		/// The constant's name and value are spelled differently; comparisons use the value,
		/// Sequential.
		/// </summary>
		public const string Sequencial = "Sequential";
	}

	public class DialogActionTypes
	{
		public const string Timer = "timer";
		public const string Click = "click";
		public const string Swipe = "swipe";
		public const string Swap = "swap";
		public const string Daub = "daub";
		public const string Purchase = "purchase";
	}

	public class DialogActionValues
	{
		public const string Close = "close";
	}

	public class TestVBConstants
	{
		/// <summary>
		/// Fixed at compile time; both URLs carry the same game id query parameter.
		/// </summary>
		public const string slotEngineConfigURL = "https://staging.example/facebook/rest/api/games/slotEngineConfig?configName=useSUMM&gartaniaGameId=631";
		public const string slotsGetInitState = "https://staging.example/facebook/slotsGetInitialState?&gartaniaGameId=631";
	}
}
