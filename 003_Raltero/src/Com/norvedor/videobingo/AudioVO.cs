/*
 * Signal payload carrying one audio state (play, pause or stop), fixed when constructed.
 */
namespace com.norvedor.videobingo {
	public class AudioVO : VBSignalVO {
		public enum ENUM_AUDIO_STATE { Play, Pause, Stop }
		private ENUM_AUDIO_STATE _state;
		public ENUM_AUDIO_STATE state { get { return _state; } }

		public AudioVO (ENUM_AUDIO_STATE state) {
			_state = state;
		}
	}
}
