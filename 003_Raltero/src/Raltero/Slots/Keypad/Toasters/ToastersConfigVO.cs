/*
 * Holds the serialized message templates for the toasters, editable in the Unity inspector, with
 * read-only properties exposing each one. The templates are composite format strings: callers fill
 * the numbered placeholders with string.Format, and the tooltips record which index means what. A
 * template must not use an index beyond the arguments its caller passes, or formatting throws.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Keypad.Toasters
{
    [Serializable]
    public class ToastersConfigVO
    {
		/// <summary>
		/// The ways PM supplies the ways count and the total bet as the two arguments; with the
		/// default, 243 ways gives PLAYING 243 WAYS.
		/// </summary>
		[SerializeField, Tooltip("Accepts up to 2 parameter:\n0: total number of ways\n1: bet")]
		string gameWaysMessage = "PLAYING {0} WAYS";

		[SerializeField, Tooltip("This message doesn't accept parameters")]
		string winSingleWayMessage = "";
		
		[SerializeField, Tooltip("Accepts up to 1 parameter:\n0: number of ways for this win")]
		string winWaysMessage = "";		
		
		[SerializeField, Tooltip("Accepts up to 1 parameter:\n0: total win amount")]
		string winlineMessageOnlyOneWay = "WIN {0}";
		
		/// <summary>
		/// With the default, a win of 20 per way across 3 ways reads WIN 20 x 3 WAYS; the total win
		/// in {2} is left out.
		/// </summary>
		[SerializeField, Tooltip("Accepts up to 3 parameters:\n0: win amount per way\n1: number of ways for this win\n2: total win amount")]
		string winlineMessage = "WIN {0} x {1} WAYS";

		[SerializeField, Tooltip("Accepts up to 1 parameter:\n0: total win amount")]
		string gameTotalWinMessage = "GAME PAYS {0}";

        [SerializeField,Tooltip("This message doesn't accept parameters")]
        string gameOverMessage = "GAME OVER";

        [SerializeField,Tooltip("Accepts up to 1 parameter:\n0: total free games win amount")]
        string freeGamesWinMessage = "FREE GAMES PAYS {0}";

		/// <summary>
		/// The game toaster view shows this instead of freeGamesWinMessage when the free games win
		/// is zero or less.
		/// </summary>
		[SerializeField,Tooltip("This message doesn't accept parameters")]
		string freeGamesNoWinMessage = "";

		[SerializeField,Tooltip("This message doesn't accept parameters")]
		string bonusSelectMessage = "";		

		[SerializeField,Tooltip("This message doesn't accept parameters")]
		string bonusRetriggerMessage = "";		
		
		[SerializeField,Tooltip("This message doesn't accept parameters")]
		string bonusRoundMessage = "PLAYING FREE GAMES REELS";
		
		[SerializeField,Tooltip("This message doesn't accept parameters")]
		string bonusRoundEndedMessage = "FREE GAMES COMPLETE";

		[SerializeField,Tooltip("2 parameter. 0: Line number. 1:Payline win")]
		string paylineMessage = "LINE {0} PAYS {1}";
		
		[SerializeField,Tooltip("1 parameter. 0: win")]
		string scatterBucksMessage = "SCATTER BUCKS PAYS {0}";

		[SerializeField] string wayWinPaysMessageSingle = "WAY WIN PAYS {0}";
		/// <summary>
		/// Uses indices up to {2}, so it needs three format arguments; the single form above needs
		/// one.
		/// </summary>
		[SerializeField] string wayWinPaysMessage = "WAY WIN PAYS {0} X {1} = {2}";
		
		public string GameWaysMessage => gameWaysMessage;
		public string WinSingleWayMessage => winSingleWayMessage;
		public string WinWaysMessage => winWaysMessage;
		public string WinlineMessageOnlyOneWay => winlineMessageOnlyOneWay;
		public string WinlineMessage => winlineMessage;
		public string GameTotalWinMessage => gameTotalWinMessage;
		public string GameOverMessage => gameOverMessage;		
		public string FreeGamesWinMessage => freeGamesWinMessage;	
		public string FreeGamesNoWinMessage => freeGamesNoWinMessage;		
		public string BonusSelectMessage => bonusSelectMessage;		
		public string BonusRetriggerMessage => bonusRetriggerMessage;		
		public string BonusRoundMessage => bonusRoundMessage;
		public string BonusRoundEndedMessage => bonusRoundEndedMessage;
		public string PaylineMessage => paylineMessage;
		public string ScatterBucksMessage => scatterBucksMessage;
		public string WayWinPaysSingleMessage => wayWinPaysMessageSingle;
		public string WayWinPaysMessage => wayWinPaysMessage;
	}
}
