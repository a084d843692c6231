/*
 * Links the free-play selection tasks to the selector view. Start stores a callback and hands the
 * awarded free-spin count to the view. The view calls NotifySelection when a pick is made, and
 * that runs the stored callback. Init must have supplied the view before Start or Reset is called.
 */
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Wof3d.Features.FreePlaySelector.Views;
using System;

namespace Raltero.Slots.Wof3d.Features.FreePlaySelector
{
    public class FreePlaySelectorPresenter : IFreePlaySelectorPresenter, IFreePlaySelectorExecutor
    {
        private FreePlaySelectorView _freePlaySelectorView;
        private IFreeSpinsModel _freeSpinsModel;
        /// <summary>
        /// Defaults to a no-op, so a NotifySelection that arrives before any Start does nothing.
        /// </summary>
        private Action _callback = () => { };

        public FreePlaySelectorPresenter(IFreeSpinsModel freeSpinsModel)
        {
            _freeSpinsModel = freeSpinsModel;
        }

        public void Init(FreePlaySelectorView freePlaySelectorView)
        {
            _freePlaySelectorView = freePlaySelectorView;
        }

        public void NotifySelection()
        {
            _callback();
        }

        public void Start(Action callback)
        {
            _callback = callback;
            _freePlaySelectorView.Setup(_freeSpinsModel.FreeSpinsAwarded);
        }

        public void Reset()
        {
            _freePlaySelectorView.Reset();
        }
    }
}
