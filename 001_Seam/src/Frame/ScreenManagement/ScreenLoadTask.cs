/*
 * Orchestration task that shows one screen and completes when the screen manager next raises
 * ScreenLoaded. Execute first records the current screen id. If Abort arrives while the load is
 * pending, the loaded handler shows that recorded screen instead of completing, and the task
 * completes only after that second load.
 */
using Frame.Logger;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;

namespace Frame.ScreenManagement
{
    [Task("ScreenLoad", "Frame.ScreenManagement")]
    [Parameter("Screen name", typeof(string), Index = 2)]
    public class ScreenLoadTask : TimedAbstractTask, IAbortable
    {
        private string _screenName;
        private IScreenManager _manager;
        private IScreenModel _model;

        private bool _screenRequested;
        private bool _aborted;
        private string _lastScreenId;
        
        public ScreenLoadTask(IScreenManager screenManager, IScreenModel screenModel, string screenName)
        {
            _manager = screenManager;
            _model = screenModel;
            this._screenName = screenName;
        }
        
        public override void Execute()
        {
            base.Execute();
            _screenRequested = true;
            _aborted = false;
            _lastScreenId = _model.CurrentScreenId;
            RalteroLog.LeaveBreadcrumbTrail(this._screenName);
            // Subscribing before ShowScreen means a ScreenLoaded raised synchronously inside
            // ShowScreen still reaches this task.
            this._manager.ScreenLoaded += ScreenLoaded;
            this._manager.ShowScreen(this._screenName);
        }

        public void ScreenLoaded()
        {
            _screenRequested = false;
            // Unsubscribing first stops later screen loads from re-entering this handler.
            // Whichever ScreenLoaded arrives first after Execute is taken as this screen's load.
            this._manager.ScreenLoaded -= ScreenLoaded;
            if (_aborted)
            {
                _manager.ScreenLoaded += RestoredScreenLoaded;
                _manager.ShowScreen(_lastScreenId);
            }
            else
            {
                RalteroLog.LogDebug("SCREEN Loaded: " + _screenName);
                this.Complete();
            }
        }

        private void RestoredScreenLoaded()
        {
            _manager.ScreenLoaded -= RestoredScreenLoaded;
            Complete();
        }

        /// <summary>
        /// Completes at once unless a load is pending; then ScreenLoaded restores the previous
        /// screen and completes after that load.
        /// </summary>
        public void Abort()
        {
            if (_screenRequested)
            {
                _aborted = true;
                return;
            }

            Complete();
        }
    }
}
