/*
 * Represents one playing card as a rank number and a suit character, plus per-deal state: whether
 * the player holds it, whether it is highlighted, and a bonus value.
 */
using UnityEngine;

public class DWCard  {
	
	
	private int mRank;
	private char mSuit;
	private bool mHold;
	private bool isHiLightCard;
	private int mBonus;

	public DWCard(int one,char two){
		mRank = one;
		mSuit = two;
	}

	public int Rank{
		get{return mRank;}
		set{mRank = value;}
	}

	public char Suit{
		get{return mSuit;}
		set{mSuit = value;}
	}

	public void ToggleHold(){
		mHold = !mHold; 
	}

	public bool Hold{
		get{return mHold;}
		set{mHold = value;}
	}

	public bool IsHiLightCard{
		get{return isHiLightCard;}
		set{isHiLightCard = value;}
	}

	public int Bonus{
		get{return mBonus;}
		set{mBonus = value;}
	}

	public void Reset(){
		mHold =false;
        isHiLightCard = false;
	}

	/// <summary>
	/// Two cards match when rank and suit agree; hold, highlight and bonus are ignored.
	/// </summary>
	public bool Equals(DWCard card){
		return mRank == card.Rank && mSuit == card.Suit;
	}
}
