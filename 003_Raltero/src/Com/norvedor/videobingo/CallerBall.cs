/*
 * Plain data for one caller ball: type and number as strings plus an integer award, with a
 * readable ToString.
 */
namespace com.norvedor.videobingo {
	public class CallerBall {
		public string ballType { get; set;}
		public string ballNumber { get; set; }
		public int award { get; set; }
		public override string ToString () {
			return string.Format ("[CallerBall: ballType={0}, ballNumber={1}, award={2}]", ballType, ballNumber, award);
		}

		/// <summary>
		/// Starts with empty strings and a zero award rather than nulls, so ToString never prints
		/// nulls.
		/// </summary>
		public CallerBall () {
			ballType = "";
			ballNumber = "";
			award = 0;
		}

		public CallerBall (string ballType,string ballNumber, int award) {
			this.ballType = ballType;
			this.ballNumber = ballNumber;
			this.award = award;
		}


	}
}
