/*
 * Connects a hidden-object level view to two signals: a request to reveal the next queued item and
 * a level reset. OnInit initialises the view before it starts listening. Cleanup detaches both
 * listeners after the base cleanup, and any exception there is logged rather than rethrown.
 */
using System;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class HiddenObjectLevelMediator : VBMediator
    {
        private HiddenObjectLevelView _view;

        [Inject]
        public HiddenObjectLevelView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public ShowNextItemInQueue showNextItemInQueue { get; set; }

        [Inject]
        public ResetHiddenObjectLevel resetHiddenObjectLevel { get; set; }
        
        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            showNextItemInQueue.AddListener(OnShowNextItemInQueue);
            resetHiddenObjectLevel.AddListener(ResetLevel);
        }

        public override void Cleanup()
        {
            try
            {
                base.Cleanup();
                showNextItemInQueue.RemoveListener(OnShowNextItemInQueue);
                resetHiddenObjectLevel.RemoveListener(ResetLevel);
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[HiddenObjectLevelMediator]: Cleanup: Error", e));
            }
        }

        private void OnShowNextItemInQueue()
        {
            // The view's ShowNextItemInQueue reads element 0 without checking, so this guard is
            // what keeps an empty queue from throwing; with it, a signal that arrives after the
            // last queued item does nothing.
            if (view.objectMediatorQueue.Count > 0)
            {
                view.ShowNextItemInQueue();
            }
        }

        private void ResetLevel()
        {
            // The view's reset destroys the level object itself.
            view.ResetLevel();
        }
    }
}
