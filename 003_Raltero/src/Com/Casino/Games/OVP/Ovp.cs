/*
 * Holds the payout multiplier for each paying poker hand, display names for card ranks, and the
 * list of allowed bet sizes. GetPokerResultModifier turns a PokerHandResult into its multiplier.
 * GetPayoutKey turns that multiplier into a separate key from 0 to 8, which is not in payout
 * order.
 */
using UnityEngine;
using Raltero.Cards;
using UnityEngine.Serialization;

namespace Com.Casino.Games.OVP
{
	public class Ovp
	{
		public const int JacksOrBetter			= 1;
		public const int TwoPairs				= 2;
		public const int ThreeOfKind			= 3;
		public const int Straight				= 4;
		public const int Flush					= 6;
		public const int FullHouse				= 9;
		public const int FourOfKind				= 20;
		public const int StraightFlush			= 50;
		public const int RoyalStraightFlush		= 250;
		
		/// <summary>
		/// Indexes 0 and 1 are empty so that Two sits at index 2 and Ace at 14. OvpDoubleGame
		/// indexes this table with a CardRank cast to int.
		/// </summary>
		public static string [] CardNames			= {"", "", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Jack", "Queen", "King", "Ace"};
		public static string [] CardNamesPl			= {"", "", "Twos", "Threes", "Fours", "Fives", "Sixes", "Sevens", "Eights", "Nines", "Tens", "Jacks", "Queens", "Kings", "Aces"};
		
		public static int [] BETS					= { 10, 50, 100, 500, 1000, 5000, 10000, 50000, 100000, 500000, 1000000, 5000000};
		
		
		/// <summary>
		/// Takes a multiplier, not a hand result. Any value other than the nine constants returns
		/// -1; for example, FullHouse (9) gives 7, but 5 gives -1.
		/// </summary>
		public static int GetPayoutKey(int payout)
		{
			switch (payout)
			{
				case JacksOrBetter: return 2;
				case TwoPairs: return 5;
				case ThreeOfKind: return 8;
				case Straight: return 1;
				case Flush: return 4;
				case FullHouse: return 7;
				case FourOfKind: return 0;
				case StraightFlush: return 3;
				case RoyalStraightFlush: return 6;
			}
			
			//shouldn't happen
			return -1;
		}

		public static int GetPokerResultModifier(PokerHandResult result)
		{
			switch(result)
			{
				case PokerHandResult.JacksOrBetter :
					return JacksOrBetter;
				case PokerHandResult.TwoPair :
					return TwoPairs;
				case PokerHandResult.ThreeOfAKind :
					return ThreeOfKind;
				case PokerHandResult.Straight :
					return Straight;
				case PokerHandResult.Flush :
					return Flush;
				case PokerHandResult.FullHouse :
					return FullHouse;
				case PokerHandResult.FourOfAKind :
					return FourOfKind;
				case PokerHandResult.StraightFlush :
					return StraightFlush;
				case PokerHandResult.RoyalFlush :
					return RoyalStraightFlush;
				// Hands below JacksOrBetter, and any unlisted result, pay a multiplier of 0.
				default :
					return 0;
			}
		}
	}
}
