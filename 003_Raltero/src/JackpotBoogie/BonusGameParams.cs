/*
 * Immutable bet amount and auxiliary value handed to a bonus game.
 */
using System;
using Raltero.Slots.Services.SpinService.Data;
using UnityEngine;
using Object = UnityEngine.Object;

namespace JackpotBoogie
{
    public class BonusGameParams : IBonusGameParams
    {
	    private long _betAmount;
	    private float _auxValue;

	    public long betAmount
	    {
		    get { return _betAmount; }
	    }

	    public float auxValue
	    {
		    get { return _auxValue; }
	    }

	    /// <summary>
	    /// auxValue defaults to 0 when a game needs only the bet.
	    /// </summary>
	    public BonusGameParams(long betAmount, float auxValue = 0)
	    {
		    _betAmount = betAmount;
		    _auxValue = auxValue;
	    }
    }
}
