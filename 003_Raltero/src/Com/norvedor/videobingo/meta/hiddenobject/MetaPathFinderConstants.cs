/*
 * String constants for node status labels, NPC animation names and particle names.
 */
using UnityEngine;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetaPathFinderConstants
	{

        public const string LOCKED_STATUS_TEXT = "LOCKED";
		/// <summary>
		/// Format string: string.Format with 3 gives "3 Left".
		/// </summary>
		public const string UNLOCKED_STATUS_TEXT = "{0} Left";
		public const string COMPLETED_STATUS_TEXT = "DONE";
		public const string NPC_ANIM_IDLE = "Idle";
		public const string NPC_ANIM_ACTION = "Main";
		public const string LEVEL_COMPLETE_PARTICLE = "LevelCompleteParticle";
		public const string TLC_COMPLETE_PARTICLE = "TLC_Celebration_Effect";

	}
}
