/*
 * Tracks how many of each of three boost kinds have been bought and derives from those counts
 * whether each can still be bought; Reset sets every count back to zero.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{
    public class BoostsModel : VBModel
    {
        
        private int _numberOfExtraDaubsPurchased;
        private int _numberOfExtraBallsPurchased;
        private int _numberOfSingleDaubsPurchased;

        public int numberOfExtraDaubsPurchased {
            get { return _numberOfExtraDaubsPurchased; }
            set { _numberOfExtraDaubsPurchased = value; }
        }

        public int numberOfExtraBallsPurchased {
            get { return _numberOfExtraBallsPurchased; }
            set { _numberOfExtraBallsPurchased = value; }
        }

        public int numberOfSingleDaubsPurchased {
            get { return _numberOfSingleDaubsPurchased; }
            set { _numberOfSingleDaubsPurchased = value; }
        }

        /// <summary>
        /// Example: 0 extra daubs and 2 extra balls gives true, but once any extra daub has been
        /// bought the result is false.
        /// </summary>
        public bool isExtraDaubsAvailable() {
            return (_numberOfExtraDaubsPurchased == 0 && _numberOfExtraBallsPurchased < 3);
        }

        /// <summary>
        /// Extra daubs and extra balls share one cap of three, so 1 daub plus 2 balls already
        /// reaches it.
        /// </summary>
        public bool isExtraBallsAvailable() {
            return (_numberOfExtraDaubsPurchased + _numberOfExtraBallsPurchased < 3);
        }

        public bool isSingleDaubAvailable() {
            return (_numberOfSingleDaubsPurchased < 3);
        }

        public override void Reset() {
            base.Reset();
            _numberOfExtraDaubsPurchased = 0;
            _numberOfExtraBallsPurchased = 0;
            _numberOfSingleDaubsPurchased = 0;
        }
    }
}
