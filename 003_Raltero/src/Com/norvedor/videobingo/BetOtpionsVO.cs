/*
 * Holds the bet options as a settable list of integers.
 */
using System.Collections.Generic;

namespace com.norvedor.videobingo{

	public class BetOtpionsVO {
		public List<int> betOptions { get; set; }
	}
}
