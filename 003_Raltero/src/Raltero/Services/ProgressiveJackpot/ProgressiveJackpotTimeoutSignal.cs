/*
 * Timeout signals: one carries a game id and a Warning or Stop type; the other has no data and
 * marks recovery.
 */
namespace Raltero.Services.ProgressiveJackpot {
	public class ProgressiveJackpotTimeoutSignal {
		public enum TimeoutType {
			Warning,
			Stop
		}

		public readonly string GameID;
		public readonly TimeoutType Type;

		public ProgressiveJackpotTimeoutSignal(string gameID, TimeoutType type) {
			this.GameID = gameID;
			this.Type = type;
		}
	}

	public class ProgressiveJackpotTimeoutRecoverSignal {
		public ProgressiveJackpotTimeoutRecoverSignal() { }
	}

}
