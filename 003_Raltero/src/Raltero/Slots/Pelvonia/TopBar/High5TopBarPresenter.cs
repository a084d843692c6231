/*
 * Relays top-bar message requests as integer indexes to whichever view subscribes.
 */
using System;

namespace Raltero.Slots.Pelvonia.TopBar
{
    public class High5TopBarPresenter:IHigh5TopBarPresenter
    {
        /// <summary>
        /// Starting with a no-op handler means Invoke needs no null check.
        /// </summary>
        public event Action<int> MessageRequested =(i=>{});
        public void ShowMessage(int typeIndex)
        {
            MessageRequested.Invoke(typeIndex);
        }
    }
}
