/*
 * Turns the server's spin data into the ordered list of gift outcomes that the view reveals one
 * pick at a time. The "picks" entry supplies totalWin as the round payout and a pickOrder list. In
 * that list, each entry's first key names the GiftGameType and its value holds type-specific
 * amounts. Each GiftBox records what it won and what it missed, plus a running total of payouts up
 * to and including itself. Without a picks entry, the result is an empty list with zero payout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Services.SpinService.Data;

namespace JackpotBoogie
{
	/// <summary>
	/// One revealed outcome: values holds the amounts won, and missedValues holds the amounts not
	/// awarded.
	/// </summary>
	public class GiftBox
	{
		public GiftGameType type; 
		public long payout; 
		/// <summary>
		/// Sum of this box's payout and every earlier box's payout, in pick order.
		/// </summary>
		public long currentTotal; 
		public float multiplier; 
		public List<long> values; 
		public List<long> missedValues; 
    	public bool isSpeedRun; 

    	public GiftBox(GiftGameType type) {
    		this.type = type; 
    		values = new List<long> (); 
    		missedValues = new List<long> (); 
    	}
	}

	public class GiftGameResults: BonusGameResults
	{
		/// <summary>
		/// Each STAR entry overwrites this, so it holds the last STAR entry's count, not a sum.
		/// </summary>
		public int stars; 
		public List<GiftBox> allGiftBoxes; 

		public GiftGameResults(long payout): base(payout)
		{
    		allGiftBoxes = new List<GiftBox> ();
		}

		public GiftGameResults(SpinResultVO spinResult, long currentBet)
        {
    		if (spinResult.GameSpecificValues.ContainsKey(BonusGameValues.picks.ToString())) {
				Dictionary<string, object> dict = spinResult.GameSpecificValues [BonusGameValues.picks.ToString ()] as Dictionary<string, object>; 
                payout = (long)dict[BonusGameValues.totalWin.ToString()];
    			allGiftBoxes = new List<GiftBox> ();
    			long currentTotal = 0;
    			// Each pickOrder element is a dictionary, and only its first key/value pair is
    			// read.
    			foreach (Dictionary<string, object> giftBoxObj in dict[BonusGameValues.pickOrder.ToString()] as List<object>) {
    				var element = giftBoxObj.ElementAt(0);

    				GiftGameType giftType; 
    				// Keys that do not parse as a GiftGameType are skipped; they add no box and
    				// nothing to the running total.
    				if (Enum.TryParse (element.Key.ToString (), out giftType)) {
    					var giftBox = new GiftBox (giftType);

    					switch (giftType) {
    					case GiftGameType.STAR:
    					    // A STAR box's payout stays 0, so it adds nothing to currentTotal.
    					    int stars = Convert.ToInt32(((Dictionary<string, object>)element.Value)[BonusGameValues.count.ToString()]);
    						this.stars = stars;
    						break;
    					case GiftGameType.PRIZE:
    						long tokens = (long)((Dictionary<string, object>)element.Value) [BonusGameValues.tokens.ToString ()]; 
    						giftBox.values.Add (tokens); 
    						giftBox.payout = tokens; 
    						break;
    					case GiftGameType.FOUL:
    						long winTokens = (long)((Dictionary<string, object>)element.Value) [BonusGameValues.tokens.ToString ()]; 
    						giftBox.values.Add (winTokens); //premade value goes in regular values array 
    						giftBox.payout = winTokens;
    						foreach (long missed in (List<object>)(((Dictionary<string, object>)element.Value) [BonusGameValues.tokens_missed.ToString ()])) {
    							giftBox.missedValues.Add (missed); 
    						}
    						// A 0 is appended after the server's missed amounts.
    						giftBox.missedValues.Add (0); 
    						break;
    					case GiftGameType.FAKE_FOUL:
    						// The tokens key is optional here; without it the box pays 0.
    						if (((Dictionary<string, object>)element.Value).ContainsKey (BonusGameValues.tokens.ToString ())) {
    							giftBox.values.Add ((long)((Dictionary<string, object>)element.Value) [BonusGameValues.tokens.ToString ()]); 
    							giftBox.payout = (long)((Dictionary<string, object>)element.Value) [BonusGameValues.tokens.ToString ()]; 
    						} 
    						foreach (long missed in (List<object>)(((Dictionary<string, object>)element.Value) [BonusGameValues.missedTokens.ToString ()])) {
    							giftBox.missedValues.Add (missed); 
    						}
    						break;
    					case GiftGameType.BALLOON_BONUS:
    					case GiftGameType.DJ_BONUS:
    						// Rounds apply in order: token rounds add to the payout and multiplier
    						// rounds multiply it. So 100, 50, then ×3 gives 450, while a
    						// multiplier before any tokens multiplies 0.
    						foreach (Dictionary<string, object> round in (List<object>)((Dictionary<string, object>)element.Value) [BonusGameValues.rounds.ToString ()]) {
    							if (round.ContainsKey (BonusGameValues.tokens.ToString ())) {
    								giftBox.values.Add ((long)round [BonusGameValues.tokens.ToString ()]); 
    								giftBox.payout += (long)round [BonusGameValues.tokens.ToString ()]; 
    								foreach (long missed in (List<object>)(round [BonusGameValues.tokens_missed.ToString ()])) {
    									giftBox.missedValues.Add (missed); 
    								}
    							} else if (round.ContainsKey (BonusGameValues.multiplier.ToString ())) {
    								giftBox.multiplier = (long)round [BonusGameValues.multiplier.ToString ()]; 
    								giftBox.payout *= (long)round [BonusGameValues.multiplier.ToString ()];
    								foreach (long missed in (List<object>)(round [BonusGameValues.multipliers_missed.ToString ()])) {
    									giftBox.missedValues.Add (missed); 
    								}
    							}
    						}
    						break;
    					}
    					// For example, a prize of 100, then a star, then a DJ box paying 450 give
    					// running totals of 100, 100 and 550.
    					currentTotal += giftBox.payout; 
    					giftBox.currentTotal = currentTotal; 
    					allGiftBoxes.Add (giftBox); 
    				}
    			}
    		} else {
    			allGiftBoxes = new List<GiftBox> (); 
    			payout = 0; 
    		}
        }
    }
}
