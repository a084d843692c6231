using System;

namespace Raltero.Slots.WinPresentation.Features.WinCountUp
{
    /// <summary>
    /// The win amount shown while a win counts up; listeners hear every new amount and the end.
    /// </summary>
    public class WinCountUpModel : IWinCountUpModel
    {
        public event Action CurrentCountUpWinAmountUpdated;
        public event Action CountUpComplete;

        private long currentCountUpWinAmount;

        public long CurrentCountUpWinAmount
        {
            get { return currentCountUpWinAmount; }
            set
            {
                currentCountUpWinAmount = value;
                CurrentCountUpWinAmountUpdated?.Invoke();
            }
        }

        public void Complete()
        {
            CountUpComplete?.Invoke();
        }
    }
}
