/*
 * Defines string constants whose values equal their names, covering double-game outcomes, poker
 * hand rankings and the selection of each of five card slots.
 */
using UnityEngine;

public class DWEvent
{

    //DOUBLEGAMEVIEW
    public const string DOUBLEGAME_LOSE = "DOUBLEGAME_LOSE";
    public const string DOUBLEGAME_WIN = "DOUBLEGAME_WIN";
    public const string DOUBLEGAME_PUSH = "DOUBLEGAME_PUSH";
    public const string DOUBLEGAME_FINAL = "DOUBLEGAME_FINAL";
    /// <summary>
    /// Unlike its neighbours this is a static field, not a const, so it is read at run time, could
    /// be reassigned, and cannot serve as a switch case label.
    /// </summary>
    public static string DOUBLEGAME_COMPLETE = "DOUBLEGAME_COMPLETE";

    public const string ROYAL_FLUSH = "ROYAL_FLUSH";
    public const string NATURAL_ROYAL_FLUSH = "NATURAL_ROYAL_FLUSH";
    public const string WILD_ROYAL_FLUSH = "WILD_ROYAL_FLUSH";
    public const string STRAIGHT_FLUSH = "STRAIGHT_FLUSH";
    public const string FIVE_OF_A_KIND = "FIVE_OF_A_KIND";
    public const string FOUR_OF_A_KIND = "FOUR_OF_A_KIND";
    public const string FULL_HOUSE = "FULL_HOUSE";
    public const string FLUSH = "FLUSH";
    public const string STRAIGHT = "STRAIGHT";
    public const string THREE_OF_A_KIND = "THREE_OF_A_KIND";
    public const string TWO_PAIR = "TWO_PAIR";
    public const string JACKS_OR_BETTER = "JACKS_OR_BETTER";
    public const string CUSTOM_DEBUG_HAND = "CUSTOM_DEBUG_HAND";
    public const string FOUR_WILD_CARDS = "FOUR_WILD_CARDS";

    public const string CARD_1_SELECTED = "CARD_1_SELECTED";
    public const string CARD_2_SELECTED = "CARD_2_SELECTED";
    public const string CARD_3_SELECTED = "CARD_3_SELECTED";
    public const string CARD_4_SELECTED = "CARD_4_SELECTED";
    public const string CARD_5_SELECTED = "CARD_5_SELECTED";
  
}
