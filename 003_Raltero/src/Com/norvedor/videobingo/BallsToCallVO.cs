/*
 * Holds the list of caller balls to call as settable data.
 */
using System.Collections.Generic;

namespace com.norvedor.videobingo {
	public class BallsToCallVO {
		public List<CallerBall> ballsToCall { get; set; }
	}
}
