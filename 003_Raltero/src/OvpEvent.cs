/*
 * Holds event name strings for the poker game. The five DOUBLEGAME constants reuse the values in
 * OvpEvents, so both classes give the same strings. The rest are literal names for hand results, a
 * debug hand, and selecting each of the five card positions.
 */
using Raltero;

public class OVPEvent
{
	public const string DOUBLEGAME_COMPLETE		= OvpEvents.DOUBLEGAME_COMPLETE;
	public const string DOUBLEGAME_LOSE			= OvpEvents.DOUBLEGAME_LOSE;
	public const string DOUBLEGAME_WIN			= OvpEvents.DOUBLEGAME_WIN;
	public const string DOUBLEGAME_PUSH			= OvpEvents.DOUBLEGAME_PUSH;
	public const string DOUBLEGAME_FINAL		= OvpEvents.DOUBLEGAME_FINAL;
	public const string ROYAL_FLUSH				= "ROYAL_FLUSH";
	public const string STRAIGHT_FLUSH			= "STRAIGHT_FLUSH";
	public const string FOUR_OF_A_KIND			= "FOUR_OF_A_KIND";
	public const string FULL_HOUSE				= "FULL_HOUSE";
	public const string FLUSH					= "FLUSH";
	public const string STRAIGHT				= "STRAIGHT";
	public const string THREE_OF_A_KIND			= "THREE_OF_A_KIND";
	public const string TWO_PAIR				= "TWO_PAIR";
	public const string JACKS_OR_BETTER			= "JACKS_OR_BETTER";
	public const string CUSTOM_DEBUG_HAND		= "CUSTOM_DEBUG_HAND";
	/// <summary>
	/// There is one constant for each of the five card positions, numbered from 1.
	/// </summary>
	public const string CARD_1_SELECTED			= "CARD_1_SELECTED";
	public const string CARD_2_SELECTED			= "CARD_2_SELECTED";
	public const string CARD_3_SELECTED			= "CARD_3_SELECTED";
	public const string CARD_4_SELECTED			= "CARD_4_SELECTED";
	public const string CARD_5_SELECTED			= "CARD_5_SELECTED";
}
