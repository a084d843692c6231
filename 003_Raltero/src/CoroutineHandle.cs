using UnityEngine;
using System.Collections;
using System;

/// <remarks>
/// Do not instantiate this class yourself. Use the CoroutineFactory.
/// </remarks>
public class CoroutineHandle
{
	/// <summary>
	/// Also true after the target dies; IsDoneAndFinished is true only when the enumerator ran to
	/// its end.
	/// </summary>
	public bool IsDone { get { return mZombie; } }
	public bool IsDoneAndFinished { get { return mFinished; } }
	
	public void Pause (bool pause)
	{
		mPaused = pause;
	}
	
	internal CoroutineHandle mWaitSequence;
	internal GameObject mTarget;
	internal bool mHasTarget;
	internal IEnumerator mFunction;
	
	internal float mWaitTime;
 
	internal bool mWaiting;
	internal bool mWaitingForTime;
	internal bool mWaitingForSequence;
	
	internal SequenceType mType;
	internal bool mZombie;
	internal bool mFinished;
 
	internal bool mPaused;
 
	/// <summary>
	/// CoroutineHandle constructor. Takes an IEnumerator and type SequenceType.
	/// </summary>
	/// <param name="function">
	/// An <see cref="IEnumerator"/>
	/// </param>
	/// <param name="type">
	/// A <see cref="SequenceType"/>
	/// </param>
	public CoroutineHandle(GameObject target, IEnumerator function, SequenceType type)
	{
		mHasTarget = target != null;
		mTarget = target;
		mFunction = function;
		mWaiting = false;
		mType = type;
		mZombie = false;
		
		mPaused = false;
	}
 
	/// <summary>
	/// When called it iterates IEnumerator function while checking the value returned by the IEnumerator.
	/// </summary>
	/// <returns>
	/// A <see cref="System.Boolean"/>
	/// </returns>
	public bool Update(float deltaTime)
	{
		if(mZombie)
			return mZombie;
 
		if (mHasTarget)
		{
			if (mTarget == null || !mTarget.activeInHierarchy)
			{
				Zombify();
				return mZombie;
			}
		}
		
		// Checked after the target, so a paused coroutine still dies with its target.
		if (mPaused)
		{
			return mZombie;
		}
		
		if (mWaiting)
		{
			if (mWaitingForTime)
			{
				// Overshoot stays negative and is added to the next float wait: ending at -0.2
				// then yielding 0.5 waits 0.3.
				mWaitTime -= deltaTime;
				if (mWaitTime <= 0f)
				{
					mWaiting = false;
					mWaitingForTime = false;
				}
			}
			else if (mWaitingForSequence && mWaitSequence.mZombie)
			{
				mWaiting = false;
				mWaitingForSequence = false;
			}
		}
		else
		{
			// Runs on within one call while yields need no wait, such as zero or negative floats
			// or finished handles.
			while (mFunction.MoveNext())
			{
				if (!ProcessMoveResult())
				{
					return mZombie;
				}
			}
			
			// Coroutine function has finished. Mark it as zombie for cleanup.
			mZombie = true;
			mFinished = true;
		}
		
		return mZombie;
	}
	/// <summary>
	/// Cascades to the handle being waited on.
	/// </summary>
	private void Zombify()
	{
		// When this flag is set, this timer will kill itself next time Update() is called on it.
		if (!mZombie)
		{
			mZombie = true;
			if (mWaitSequence != null)
			{
				mWaitSequence.Zombify();
			}
		}
	}
 
	internal bool ProcessMoveResult()
	{
		object obj = mFunction.Current;
		// Null, like any unknown type, pauses until the next Update.
		if (obj == null)
			return false;

		if (obj is float)
		{
			mWaitTime += (float)obj;
			mWaitingForTime = mWaitTime > 0;
			mWaiting |= mWaitingForTime;
			return !mWaitingForTime;
		}

		if (obj is CoroutineHandle)
		{
			mWaitSequence = (CoroutineHandle)obj;
			mWaitingForSequence = !mWaitSequence.mZombie;
			mWaiting |= mWaitingForSequence;
			return !mWaitingForSequence;
		}

		return false;
	}
}
