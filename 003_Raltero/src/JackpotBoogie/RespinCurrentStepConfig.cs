/*
 * Per-step respin state shared by tasks and conditions: which reels are free, which reel stack to
 * nudge and by how many positions; Reset returns it to empty and inactive.
 */
using System.Collections.Generic;

namespace JackpotBoogie
{
    public class RespinCurrentStepConfig
    {
        private bool _isActive;
        /// <summary>
        /// null means not set, and the nudge and stop override tasks then do nothing.
        /// </summary>
        public int? currentRespinStack;
        public int? currentRespinLandOffset;

        public bool IsActiveRespinStepConfig
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public void Reset()
        {
            freeReelIndexes.Clear();
            currentRespinStack = null;
            currentRespinLandOffset = null;
            _isActive = false;
        }

        public List<int> freeReelIndexes = new List<int>();
    }
}
