/*
 * Carries a last location and a trigger point; the trigger point defaults to an empty string when
 * the constructor gets one argument.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{	
    public class GameTriggerInfo
    {
		public string lastLocation;
		public string triggerPoint;
	
        public GameTriggerInfo(string lastLocation, string triggerPoint = "")
        {
            this.lastLocation = lastLocation;
            this.triggerPoint = triggerPoint;
        }
    };
}
