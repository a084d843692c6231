/// <summary>
/// Shared payout table, rank names and bet steps.
/// </summary>
public class DW
{
    public const int ThreeOfKind = 1;                 // payout for a 3 of a kind hand
    public const int Straight = 2;                    // payout for a straight hand
    public const int Flush = 3;                       // payput for a flush hand
    public const int FullHouse = 4;                   // payout for a full house hand
    public const int FourOfKind = 4;                  // payout for a four of a hand
    public const int StraightFlush = 10;              // payout for a straight flush hand
    public const int FiveOfKind = 16;                 // payout for a five of a kind hand
    public const int WildRoyalFlush = 25;             // payout for a wild (4 deuce) royal flush hand
    public const int FourWildCards = 200;             // payout for 4 wild cards in hand
    public const int RoyalStraightFlush = 800;        // payout for now wild royal flush hand

    /// <summary>
    /// Indexed directly by rank, with slots 0 and 1 empty. Ranks 2 to 14 map to names, e.g.
    /// CardNames[11] is "Jack".
    /// </summary>
    public static string[] CardNames = {"","","Two","Three","Four","Five","Six","Seven","Eight","Nine","Ten","Jack","Queen","King","Ace",};
    public static string[] CardNamesPl = {"","","Twos","Threes","Fours","Fives","Sixes","Sevens","Eights","Nines","Tens","Jacks","Queens","Kings","Aces"};

    /// <summary>
    /// Bet sizes in ascending order, from 10 to 1,000,000.
    /// </summary>
    public static int[] BETS = new []{ 10, 50, 100, 500, 1000, 5000, 10000, 50000, 100000, 500000, 1000000 };

}
