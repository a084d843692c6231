/*
 * Immutable carrier built by StartDoubleWheelTask and handed through the presenter to
 * DoubleWheelView, which stores it in SetValues and reads it again in RotateWheels.
 */
using System.Collections.Generic;

namespace Games.ScriptsOnly.Scripts.Features.DoubleWheel
{
    public class DoubleWheelRequestVO
    {
        /// <summary>
        /// Landing segment on the first wheel; the view turns it into an angle together with
        /// WofWheelCount.
        /// </summary>
        private int wofWheelIndex;
        private int wofWheelCount;
        private int multiWheelIndex;
        private int multiWheelCount;
        /// <summary>
        /// Held by reference, not copied; the view writes one label per entry.
        /// </summary>
        private List<long> multiplierWheelValues;

        public DoubleWheelRequestVO(int wofWheelIndex, int wofWheelCount, int multiWheelIndex, int multiWheelCount,
            List<long> multiplierWheelValues)
        {
            this.multiplierWheelValues = multiplierWheelValues;
            this.wofWheelIndex = wofWheelIndex;
            this.wofWheelCount = wofWheelCount;
            this.multiWheelIndex = multiWheelIndex;
            this.multiWheelCount = multiWheelCount;
        }

        public List<long> MultiplierWheelValues => multiplierWheelValues;

        public int WofWheelIndex => wofWheelIndex;

        public int WofWheelCount => wofWheelCount;

        public int MultiWheelIndex => multiWheelIndex;

        public int MultiWheelCount => multiWheelCount;
    }
}
