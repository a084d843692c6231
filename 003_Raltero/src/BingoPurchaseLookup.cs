/*
 * Builds store purchase ID strings for in-game boosts from a bet total. The bet per card is
 * multiplied by the card count, clamped into an allowed range, and used as an exact key into a
 * hard-coded table. The tier number found there is appended to a fixed prefix. The tables are
 * filled once in Awake, so every lookup method depends on Awake having run first. Ball and rocket
 * tables hold three tiers per bet, picked by the timesPurchased index, while pattern, combo and
 * spin tables hold one tier per bet.
 */
using System.Collections.Generic;
using Raltero.Modules.Games;
using UnityEngine;
using Zenject;


/// <summary>
/// This class handles the dictionaries used to find the correct purchase ID based on the number of cards bought and the bet amount.
/// We do not have a way to get the player to select arbitrary  number of balls to purchase, so we have a fixed amount for each tier until we get there.
/// </summary>
public class BingoPurchaseLookup : SceneSingleton<BingoPurchaseLookup>
{
    /// <summary>
    /// Lower bound applied by Clamp; any smaller total is looked up as 5000, the smallest key in
    /// the non-rocket tables.
    /// </summary>
    private long                           minBet;
    /// <summary>
    /// Upper bound applied by both Clamp and ClampRocket, so larger totals are looked up as the
    /// 30,000,000 row.
    /// </summary>
    private long                           maxBet;
    /// <summary>
    /// Lower bound used only by ClampRocket, which lets rocket lookups start at the 1000 row
    /// instead of 5000.
    /// </summary>
    private long                           rocketMinBet;
    /// <summary>
    /// Keys are exact bet totals, not ranges: a clamped total that falls between keys, such as
    /// 7000, is not found, and the dictionary indexer throws KeyNotFoundException. Each array holds
    /// three tiers, indexed by timesPurchased from 0 to 2.
    /// </summary>
    private Dictionary<long, int[]> extraBalls;
    /// <summary>
    /// Keyed by the raw bet rather than bet times cards; its largest key is 10,000,000.
    /// </summary>
    private Dictionary<long, int[]> extraBallsBingomatic;
    /// <summary>
    /// One tier per key; LookupWildBallsPurchaseID also reads this table.
    /// </summary>
    private Dictionary<long, int>  extraPatterns;
    private Dictionary<long, int>  bonusPatterns;
    /// <summary>
    /// Largest key is 300,000, so only clamped totals equal to one of its thirteen keys are found.
    /// </summary>
    private Dictionary<long, int>  comboPack;
    /// <summary>
    /// Every key maps to tier 1, so the spin ID is the same for any listed bet.
    /// </summary>
    private Dictionary<long, int>  extraSpin;
    /// <summary>
    /// Same three-tier layout as extraBalls, but its rows begin at 1000 to match rocketMinBet.
    /// </summary>
    private Dictionary<long, int[]> rocket;

    /// <summary>
    /// Filling the tables here means any lookup called before this Awake runs finds null
    /// dictionaries.
    /// </summary>
    protected override void Awake()
    {
        // Runs the singleton base setup before the tables are built.
        base.Awake();
        InitDictionaries();
    }

    /// <summary>
    /// Rebuilds every table from scratch. Dictionary.Add throws ArgumentException on a repeated
    /// key, so when rows are edited each bet amount may appear only once per table.
    /// </summary>
    private void InitDictionaries()
    {
        //Min Bet purchaseable
        minBet = 5000;

        //Max Bet purchaseable
        maxBet = 30000000;

        //Min Bet for Rocket purchase
        rocketMinBet = 1000;

        //Standard Extra Balls
        extraBalls = new Dictionary<long, int[]>();
        //Bet Amount    vT1   vT2   vT3
        extraBalls.Add(5000,     new[] {    1,    2,    4});
        extraBalls.Add(6000,     new[] {    1,    2,    4});
        extraBalls.Add(10000,    new[] {    1,    2,    4});
        extraBalls.Add(15000,    new[] {    2,    4,    8});
        extraBalls.Add(20000,    new[] {    2,    4,    8});
        extraBalls.Add(30000,    new[] {    3,    6,   12});
        extraBalls.Add(40000,    new[] {    4,    8,   16});
        extraBalls.Add(50000,    new[] {    5,   10,   20});
        extraBalls.Add(60000,    new[] {    6,   12,   24});
        extraBalls.Add(100000,   new[] {   10,   20,   40});
        extraBalls.Add(150000,   new[] {   15,   30,   52});
        extraBalls.Add(200000,   new[] {   20,   40,   56});
        extraBalls.Add(300000,   new[] {   30,   52,   60});
        extraBalls.Add(400000,   new[] {   40,   56,   60});
        extraBalls.Add(500000,   new[] {   50,   60,   60});
        extraBalls.Add(600000,   new[] {   52,   60,   60});
        extraBalls.Add(1000000,  new[] {   60,   60,   60});
        extraBalls.Add(1500000,  new[] {   60,   60,   60});
        extraBalls.Add(2000000,  new[] {   60,   60,   60});
        extraBalls.Add(3000000,  new[] {   60,   60,   60});
        extraBalls.Add(4000000,  new[] {   60,   60,   60});
        extraBalls.Add(5000000,  new[] {   60,   60,   60});
        extraBalls.Add(6000000,  new[] {   60,   60,   60});
        extraBalls.Add(10000000, new[] {   60,   60,   60});
        extraBalls.Add(15000000, new[] {   60,   60,   60});
        extraBalls.Add(20000000, new[] {   60,   60,   60});
        extraBalls.Add(30000000, new[] {   60,   60,   60});

        //Extra Balls for Bingomatic games
        extraBallsBingomatic = new Dictionary<long, int[]>();
        //Bet Amount    vT1   vT2   vT3
        extraBallsBingomatic.Add(5000,     new[] {    1,    1,    1});
        extraBallsBingomatic.Add(6000,     new[] {    1,    1,    2});
        extraBallsBingomatic.Add(10000,    new[] {    1,    1,    2});
        extraBallsBingomatic.Add(15000,    new[] {    1,    2,    3});
        extraBallsBingomatic.Add(20000,    new[] {    1,    2,    4});
        extraBallsBingomatic.Add(30000,    new[] {    2,    3,    6});
        extraBallsBingomatic.Add(40000,    new[] {    2,    4,    8});
        extraBallsBingomatic.Add(50000,    new[] {    3,    5,   10});
        extraBallsBingomatic.Add(60000,    new[] {    3,    6,   12});
        extraBallsBingomatic.Add(100000,   new[] {    5,   10,   20});
        extraBallsBingomatic.Add(150000,   new[] {    8,   15,   30});
        extraBallsBingomatic.Add(200000,   new[] {   10,   20,   40});
        extraBallsBingomatic.Add(300000,   new[] {   15,   30,   52});
        extraBallsBingomatic.Add(400000,   new[] {   20,   40,   56});
        extraBallsBingomatic.Add(500000,   new[] {   25,   50,   60});
        extraBallsBingomatic.Add(600000,   new[] {   30,   52,   60});
        extraBallsBingomatic.Add(1000000,  new[] {   50,   60,   60});
        extraBallsBingomatic.Add(1500000,  new[] {   55,   60,   60});
        extraBallsBingomatic.Add(2000000,  new[] {   60,   60,   60});
        extraBallsBingomatic.Add(3000000,  new[] {   60,   60,   60});
        extraBallsBingomatic.Add(4000000,  new[] {   60,   60,   60});
        extraBallsBingomatic.Add(5000000,  new[] {   60,   60,   60});
        extraBallsBingomatic.Add(6000000,  new[] {   60,   60,   60});
        extraBallsBingomatic.Add(10000000, new[] {   60,   60,   60});

        // Super bingo purchsase ID
        rocket = new Dictionary<long, int[]>();
        rocket.Add(1000,     new[] {   1,   1,   1});
        rocket.Add(1500,     new[] {   1,   1,   2});
        rocket.Add(2000,     new[] {   1,   1,   2});
        rocket.Add(3000,     new[] {   1,   2,   3});
        rocket.Add(4000,     new[] {   1,   2,   4});
        rocket.Add(5000,     new[] {   1,   2,   4});
        rocket.Add(6000,     new[] {   2,   3,   5});
        rocket.Add(10000,    new[] {   2,   4,   8});
        rocket.Add(15000,    new[] {   3,   6,  12});
        rocket.Add(20000,    new[] {   4,   8,  16});
        rocket.Add(30000,    new[] {   6,  12,  24});
        rocket.Add(40000,    new[] {   8,  16,  32});
        rocket.Add(50000,    new[] {  10,  20,  40});
        rocket.Add(60000,    new[] {  12,  24,  48});
        rocket.Add(100000,   new[] {  20,  40,  56});
        rocket.Add(150000,   new[] {  30,  52,  60});
        rocket.Add(200000,   new[] {  40,  56,  60});
        rocket.Add(300000,   new[] {  52,  60,  60});
        rocket.Add(400000,   new[] {  56,  60,  60});
        rocket.Add(500000,   new[] {  60,  60,  60});
        rocket.Add(600000,   new[] {  60,  60,  60});
        rocket.Add(1000000,  new[] {  60,  60,  60});
        rocket.Add(1500000,  new[] {  60,  60,  60});
        rocket.Add(2000000,  new[] {  60,  60,  60});
        rocket.Add(3000000,  new[] {  60,  60,  60});
        rocket.Add(4000000,  new[] {  60,  60,  60});
        rocket.Add(5000000,  new[] {  60,  60,  60});
        rocket.Add(6000000,  new[] {  60,  60,  60});
        rocket.Add(10000000, new[] {  60,  60,  60});
        rocket.Add(15000000, new[] {  60,  60,  60});
        rocket.Add(20000000, new[] {  60,  60,  60});
        rocket.Add(30000000, new[] {  60,  60,  60});

        //Extra Pattern
        extraPatterns = new Dictionary<long, int>();
        extraPatterns.Add(5000,  1);
        extraPatterns.Add(6000,  2);
        extraPatterns.Add(10000, 2);
        extraPatterns.Add(15000, 3);
        extraPatterns.Add(20000, 4);
        extraPatterns.Add(30000, 6);
        extraPatterns.Add(40000, 8);
        extraPatterns.Add(50000, 10);
        extraPatterns.Add(60000, 12);
        extraPatterns.Add(100000, 20);
        extraPatterns.Add(150000, 30);
        extraPatterns.Add(200000, 40);
        extraPatterns.Add(300000, 52);
        extraPatterns.Add(400000, 56);
        extraPatterns.Add(500000, 60);
        extraPatterns.Add(600000, 60);
        extraPatterns.Add(1000000, 60);
        extraPatterns.Add(1500000, 60);
        extraPatterns.Add(2000000, 60);
        extraPatterns.Add(3000000, 60);
        extraPatterns.Add(4000000, 60);
        extraPatterns.Add(5000000, 60);
        extraPatterns.Add(6000000, 60);
        extraPatterns.Add(10000000, 60);
        extraPatterns.Add(15000000, 60);
        extraPatterns.Add(20000000, 60);
        extraPatterns.Add(30000000, 60);

        //Bonus Pattern
        bonusPatterns = new Dictionary<long, int>();
        bonusPatterns.Add(5000, 1);
        bonusPatterns.Add(6000, 1);
        bonusPatterns.Add(10000, 1);
        bonusPatterns.Add(15000, 1);
        bonusPatterns.Add(20000, 1);
        bonusPatterns.Add(30000, 2);
        bonusPatterns.Add(40000, 2);
        bonusPatterns.Add(50000, 3);
        bonusPatterns.Add(60000, 3);
        bonusPatterns.Add(100000, 5);
        bonusPatterns.Add(150000, 8);
        bonusPatterns.Add(200000, 10);
        bonusPatterns.Add(300000, 15);
        bonusPatterns.Add(400000, 20);
        bonusPatterns.Add(500000, 25);
        bonusPatterns.Add(600000, 30);
        bonusPatterns.Add(1000000, 50);
        bonusPatterns.Add(1500000, 55);
        bonusPatterns.Add(2000000, 60);
        bonusPatterns.Add(3000000, 60);
        bonusPatterns.Add(4000000, 60);
        bonusPatterns.Add(5000000, 60);
        bonusPatterns.Add(6000000, 60);
        bonusPatterns.Add(10000000, 60);
        bonusPatterns.Add(15000000, 60);
        bonusPatterns.Add(20000000, 60);
        bonusPatterns.Add(30000000, 60);

        //Combo Pack
        comboPack = new Dictionary<long, int>();
        comboPack.Add(5000, 3);
        comboPack.Add(6000, 3);
        comboPack.Add(10000, 4);
        comboPack.Add(15000, 6);
        comboPack.Add(20000, 8);
        comboPack.Add(30000, 12);
        comboPack.Add(40000, 15);
        comboPack.Add(50000, 19);
        comboPack.Add(60000, 23);
        comboPack.Add(100000, 38);
        comboPack.Add(150000, 51);
        comboPack.Add(200000, 55);
        comboPack.Add(300000, 60);

        //Extra Spin
        extraSpin = new Dictionary<long, int>();
        extraSpin.Add(5000, 1);
        extraSpin.Add(6000, 1);
        extraSpin.Add(10000, 1);
        extraSpin.Add(15000, 1);
        extraSpin.Add(20000, 1);
        extraSpin.Add(30000, 1);
        extraSpin.Add(40000, 1);
        extraSpin.Add(50000, 1);
        extraSpin.Add(60000, 1);
        extraSpin.Add(100000, 1);
        extraSpin.Add(150000, 1);
        extraSpin.Add(200000, 1);
        extraSpin.Add(300000, 1);
        extraSpin.Add(400000, 1);
        extraSpin.Add(500000, 1);
        extraSpin.Add(600000, 1);
        extraSpin.Add(1000000, 1);
        extraSpin.Add(1500000, 1);
        extraSpin.Add(2000000, 1);
        extraSpin.Add(3000000, 1);
        extraSpin.Add(4000000, 1);
        extraSpin.Add(5000000, 1);
        extraSpin.Add(6000000, 1);
        extraSpin.Add(10000000, 1);
        extraSpin.Add(15000000, 1);
        extraSpin.Add(20000000, 1);
        extraSpin.Add(30000000, 1);
    }

    /// <summary>
    /// Pins a total into [minBet, maxBet] without rounding it to a table key: 2000 becomes 5000 and
    /// 45,000,000 becomes 30,000,000, but 7000 stays 7000.
    /// </summary>
    private long Clamp(long num)
    {
        if (num < minBet) return minBet;
        if (num > maxBet) return maxBet;
        return num;
    }

    /// <summary>
    /// Same as Clamp but with the rocket lower bound, so 500 becomes 1000.
    /// </summary>
    private long ClampRocket(long num)
    {
        if (num < rocketMinBet) return rocketMinBet;
        if (num > maxBet) return maxBet;
        return num;
    }

    /// <summary>
    /// Example: 3 cards at 500 gives 1500, which is in range; rocket[1500][2] is 2, so the result
    /// is "rockettier2". A timesPurchased outside 0 to 2 throws IndexOutOfRangeException.
    /// </summary>
    public string LookupRocketPurchaseID(int cards, long betAmount, int timesPurchased)
    {
        // cards is widened to long before it is multiplied by betAmount.
        var targetVal = ClampRocket(cards * betAmount);
        return "rockettier" + rocket[targetVal][timesPurchased];
    }

    /// <summary>
    /// Example: 4 cards at 1500 gives 6000; with timesPurchased 1 the row {1, 2, 4} yields 2 and
    /// the ID "gsncasinoextraballstier2".
    /// </summary>
    public string LookupExtraBallPurchaseID(int cards, long betAmount, int timesPurchased)
    {
        var targetVal = Clamp(cards * betAmount);
        return  "gsncasinoextraballstier" + extraBalls[targetVal][timesPurchased];
    }

    /// <summary>
    /// Takes no card count: the bet alone is clamped and looked up, so a 20,000 bet with
    /// timesPurchased 2 gives "bingomaticextraballstier4".
    /// </summary>
    public string LookupExtraBallBingomaticPurchaseID(long betAmount, int timesPurchased)
    {
        var targetVal = Clamp(betAmount);
        return "bingomaticextraballstier" + extraBallsBingomatic[targetVal][timesPurchased];
    }
    
    /// <summary>
    /// Pattern lookups take no purchase count because their tables map each total to a single tier;
    /// 2 cards at 5000 gives 10,000 and "extrapatternstier2".
    /// </summary>
    public string LookupExtraPatternPurchaseID(int cards, long betAmount)
    {
        var targetVal = Clamp(cards * betAmount);
        return  "extrapatternstier" + extraPatterns[targetVal];
    }

    /// <summary>
    /// Example: 10 cards at 10,000 gives 100,000 and "bonuspatternstier5".
    /// </summary>
    public string LookupBonusPatternPurchaseID(int cards, long betAmount)
    {
        var targetVal = Clamp(cards * betAmount);
        return  "bonuspatternstier" + bonusPatterns[targetVal];
    }

    /// <summary>
    /// Reads the extraPatterns table, so the wild-balls tier always equals the extra-pattern tier
    /// for the same total.
    /// </summary>
    public string LookupWildBallsPurchaseID(int cards, long betAmount)
    {
        var targetVal = Clamp(cards * betAmount);
        return  "wildballstier" + extraPatterns[targetVal];
    }

    /// <summary>
    /// Example: 2 cards at 10,000 gives 20,000 and "combopackstier8".
    /// </summary>
    public string LookupComboPackPurchaseID(int cards, long betAmount)
    {
        var targetVal = Clamp(cards * betAmount);
        return  "combopackstier" + comboPack[targetVal];
    }

    /// <summary>
    /// Any listed total resolves to "bonusspintier1".
    /// </summary>
    public string LookupExtraSpinPurchaseID(int cards, long betAmount)
    {
        var targetVal = Clamp(cards * betAmount);
        return  "bonusspintier" + extraSpin[targetVal];
    }
}
