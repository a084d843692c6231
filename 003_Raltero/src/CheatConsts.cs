/// <summary>
/// String constants naming poker hands from royal flush down to jacks or better, plus a custom
/// debug hand. Each value equals its constant's name.
/// </summary>
public class CheatConsts
{
    public const string ROYAL_FLUSH = "ROYAL_FLUSH";
    public const string STRAIGHT_FLUSH = "STRAIGHT_FLUSH";
    public const string FOUR_OF_A_KIND = "FOUR_OF_A_KIND";
    public const string FULL_HOUSE = "FULL_HOUSE";
    public const string FLUSH = "FLUSH";
    public const string STRAIGHT = "STRAIGHT";
    public const string THREE_OF_A_KIND = "THREE_OF_A_KIND";
    public const string TWO_PAIR = "TWO_PAIR";
    public const string JACKS_OR_BETTER = "JACKS_OR_BETTER";
    public const string CUSTOM_DEBUG_HAND = "CUSTOM_DEBUG_HAND";
}
