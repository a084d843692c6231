/*
 * Holds the caller's ball queue and tracks how far play has gone through it. The LoadData
 * overloads supply the queue from JSON or a list; GetNextBall then advances _playingBallIndex,
 * records each number in calledBalls and lowers the remaining count, with bonus balls leaving that
 * count unchanged. Boost and guaranteed-daub balls go straight into calledBalls and
 * numbersToAutodaub without entering the queue, while extra balls are appended to the queue and
 * raise the remaining count. visibleCachedBalls, newest first, lets GetNextBall skip a ball that
 * matches the latest cached number.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.norvedor.videobingo
{
	public class CallerModel : VBModel
	{
		private int _startBallCount = 32;
		private int _remainingBalls = 0;
		/// <summary>
		/// -1 means no ball has been called; GetNextBall increments before it reads, so the first
		/// call reads index 0.
		/// </summary>
		private int _playingBallIndex = -1;

		//Caller speed
		public List<float> speedList { get; set; }
		public int speedIndex { get; set; }
		/// <summary>
		/// The constructor sets speedIndex to 2, which selects 4f; an index outside speedList
		/// throws.
		/// </summary>
		public float speed { get { return speedList[speedIndex]; } }


		public BitField callerPauseFlags = new BitField();	//Bit  0 - manual pause		- manual pauses the caller
		public bool isPaused { get { return callerPauseFlags.value != 0; } }	//Caller is paused if at least one of callerPauseFlags is set

		public int startBallCount
		{
			get { return _startBallCount; }
		}

		public List<CallerBall> ballsToCall {get; private set;}
		public List<int> numbersToAutodaub { get; private set; }
		public List<int> calledBalls { get; private set; }

		public List<int> visibleCachedBalls {get; private set;}

		/// <summary>
		/// Returns _playingBallIndex directly, which is -1 before any ball and 0 after the first
		/// GetNextBall.
		/// </summary>
		public int NumOfBallsCalled {
			get { return _playingBallIndex; }
		}

		public int remainingBallCount
		{
			get { return _remainingBalls; }
			set { _remainingBalls = value; }
		}

		public int GetWildBallCount {
			get;
			set;
		}
		
		public int GetBonusBallCount
		{
			get;
			set;
		}

		public int PrizeBallAward
		{
			get;
			set;
		}

		public bool isBallAvailable()
		{
			return (remainingBallCount > 0);
		}

		public CallerModel()
		{
			calledBalls = new List<int>();
			visibleCachedBalls = new List<int>();
			numbersToAutodaub = new List<int>();

			_remainingBalls = _startBallCount;
			GetBonusBallCount = 0;
			speedList = new List<float>( new float[] { 11.4f, 6.7f, 4f, 3.2f, 2.6f} );
			speedIndex = 2;
		}

		public override void Reset()
		{
			base.Reset();
			calledBalls.Clear();
			visibleCachedBalls.Clear();
			numbersToAutodaub.Clear();
			_playingBallIndex = -1;
			_remainingBalls = _startBallCount;
			GetBonusBallCount = 0;
		}

		/// <summary>
		/// Searches the queue first, comparing against the number's string form. Failing that, a
		/// number found in calledBalls yields a new ball typed "wild" for -1 and "powerup" for any
		/// other number. Returns null when neither list has the number.
		/// </summary>
		public CallerBall GetBallByNumber(int number)
		{
			foreach(CallerBall ball in ballsToCall)
			{
				if (ball.ballNumber == number.ToString())
				{
					return ball;
				}
			}
			foreach(int calledBall in calledBalls)
			{
				if ( calledBall == number ) {
					if ( number == -1 ) 
						return new CallerBall( "wild", number.ToString(), 0 );
					return new CallerBall("powerup", number.ToString(), 0);
				}
			}
			return null;
		}

		/// <summary>
		/// Valid only after GetNextBall has moved the index into the queue; at -1 or past the end
		/// it throws.
		/// </summary>
		public CallerBall GetCurrentBall()
		{
			return ballsToCall[_playingBallIndex];
		}

		/// <summary>
		/// Example: queue [12, 40, 7] at index 0 with cached [40]. The call moves to index 1,
		/// records 40 and decrements the count, sees that 40 matches visibleCachedBalls[0], then
		/// moves to index 2, records 7 and returns ball 7. Past the end, it returns the last ball
		/// examined, or null if none. Ball numbers must parse as int.
		/// </summary>
		public CallerBall GetNextBall()
		{
			CallerBall nextBall = null; 
			_playingBallIndex++; 
			
			while(_playingBallIndex < ballsToCall.Count)
			{
				nextBall = ballsToCall[_playingBallIndex];
				int ballNumber = int.Parse( nextBall.ballNumber );
				calledBalls.Add( ballNumber );
				_remainingBalls--;
				if (nextBall.ballType == ENUM_BALL_TYPE.bonus.ToString())
				{
					_remainingBalls++;
				}

				if (visibleCachedBalls.Count != 0 && ballNumber == visibleCachedBalls[0])
				{
					_playingBallIndex++;
				}
				else
				{
					break;
				}
			}

			return nextBall;
		}
		
		/// <summary>
		/// Undoes the current ball only when a cached ball exists and differs from it: it removes
		/// the first matching number from calledBalls, steps the index back and restores the count,
		/// with a net change of zero for a bonus ball. It does nothing before the first call or
		/// when there are no cached balls.
		/// </summary>
		public void ResetLastCalledBall() {
			if (_playingBallIndex < 0)
			{
				return;
			}
			CallerBall lastCalledBall = ballsToCall[_playingBallIndex];
			int ballNumber = int.Parse(lastCalledBall.ballNumber);
			if (visibleCachedBalls.Count != 0 && ballNumber != visibleCachedBalls[0])
			{
				calledBalls.Remove( ballNumber );
				_playingBallIndex--;
				_remainingBalls++;
				if (lastCalledBall.ballType == ENUM_BALL_TYPE.bonus.ToString())
				{
					_remainingBalls--;
				}
			}
		}
		
		public void ReplaceBallAtIndex(int index)
		{
		}

		/// <summary>
		/// Only the first ball in the JSON list is returned; an empty list throws.
		/// </summary>
		public CallerBall GetReplacementBallData( string data ) {
			BallsToCallVO vo = JsonConvert.DeserializeObject<BallsToCallVO>(data);
			
			return vo.ballsToCall[0];
		}
		
		/// <summary>
		/// Adds each number to both lists, leaving the queue, the index and the remaining count
		/// untouched.
		/// </summary>
		public void AddGuaranteedDaub(List<CallerBall> data)
		{
			foreach (CallerBall ball in data)
			{
				calledBalls.Add(int.Parse(ball.ballNumber));
				numbersToAutodaub.Add(int.Parse(ball.ballNumber));
			}
		}
		
		/// <summary>
		/// Same effect as AddGuaranteedDaub, but the balls come from JSON; the JObject overload
		/// converts to a string and deserializes the same way.
		/// </summary>
		public void LoadBoostBallsData(string data)
		{
			BallsToCallVO vo = JsonConvert.DeserializeObject<BallsToCallVO>(data);
			foreach (CallerBall ball in vo.ballsToCall)
			{
				calledBalls.Add(int.Parse(ball.ballNumber));
				numbersToAutodaub.Add(int.Parse(ball.ballNumber));
			}
		}
		
		public void LoadBoostBallsData(JObject jObject)
		{
			BallsToCallVO vo = JsonConvert.DeserializeObject<BallsToCallVO>(jObject.ToString());
			foreach (CallerBall ball in vo.ballsToCall)
			{
				calledBalls.Add(int.Parse(ball.ballNumber));
				numbersToAutodaub.Add(int.Parse(ball.ballNumber));
			}
		}

		/// <summary>
		/// Both the string and the JObject overloads raise the remaining count for each added ball.
		/// </summary>
		public void LoadExtraBallsData(string data)
		{
			BallsToCallVO vo = JsonConvert.DeserializeObject<BallsToCallVO>(data);
			foreach (CallerBall ball in vo.ballsToCall)
			{
				// Extra balls go after the existing queue, so they are called once the original
				// balls are used up.
				ballsToCall.Add(ball);
				_remainingBalls++;
			}
		}

		public void LoadExtraBallsData(JObject jObject)
		{
			BallsToCallVO vo = JsonConvert.DeserializeObject<BallsToCallVO>(jObject.ToString());
			foreach (CallerBall ball in vo.ballsToCall)
			{
				ballsToCall.Add(ball);
				_remainingBalls++;
			}
		}
		
		/// <summary>
		/// Takes the deserialized list as it is: wild balls keep their numbers here, and the index
		/// and counts are not reset.
		/// </summary>
		public void LoadData(string data)
		{
			BallsToCallVO vo = JsonConvert.DeserializeObject<BallsToCallVO>(data);
			ballsToCall = vo.ballsToCall;
		}


		public void LoadData( JObject jObject ) 
		{
			BallsToCallVO vo = JsonConvert.DeserializeObject<BallsToCallVO>(jObject.ToString());
			ballsToCall = vo.ballsToCall;
		}

		/// <summary>
		/// The previous list is cleared before the new one is stored, so any caller still holding
		/// the old list sees it empty. Wild balls are renumbered to -1, which is the number
		/// GetBallByNumber maps back to "wild".
		/// </summary>
		public void LoadData( List<CallerBall> ballsToCall ) 
		{
			if(this.ballsToCall != null)
				this.ballsToCall.Clear();

			this.ballsToCall = ballsToCall;

			foreach ( CallerBall ball in ballsToCall ) {
				if ( ball.ballType == ENUM_BALL_TYPE.wild.ToString() ) {
					ball.ballNumber = (-1).ToString();
				}
			}
		}

		/// <summary>
		/// Inserted at the front, because GetNextBall and ResetLastCalledBall compare only against
		/// element 0.
		/// </summary>
		public void AddVisibleCachedBall(int ballId)
		{
			visibleCachedBalls.Insert(0, ballId);
		}

		public void RemoveVisibleCachedBall(int ballId)
		{
			visibleCachedBalls.Remove(ballId);
		}

	}
}
