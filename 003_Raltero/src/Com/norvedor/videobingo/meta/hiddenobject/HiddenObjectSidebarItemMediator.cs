/*
 * Runs one sidebar entry. When the hidden-object click signal carries this entry's id, it starts
 * the entry's cross-out coroutine, and once that finishes it dispatches the signal that brings in
 * the next queued object. Its coroutines run under a named coroutine manager, which Cleanup
 * removes along with the two signal listeners. OnInit hands the model to the view, which needs it
 * to pick an icon set.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class HiddenObjectSidebarItemMediator : VBSceneMediator
	{
        private HiddenObjectSidebarItemView _view;

        /// <summary>
        /// Name under which this class's coroutines are registered with CoroutineManager, so
        /// Cleanup can remove them by that name.
        /// </summary>
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.hiddenobject.HiddenObjectSidebarItemMediator";

        [Inject]
        public HiddenObjectSidebarItemView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public MetaHiddenObjectModel model { get; set; }

        [Inject]
        public OnHiddenObjectClick onHiddenObjectClickSignal { get; set; }

        [Inject]
        public ShowNextItemInQueue showNextItemInQueue { get; set; }

        [Inject]
        public ResetHiddenObjectLevel resetHiddenObjectLevel { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.model = model;

            onHiddenObjectClickSignal.AddListener(OnHiddenObjectClickSignal);
            resetHiddenObjectLevel.AddListener(ResetLevel);
        }

        public override void Cleanup()
        {
            try
            {
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
                base.Cleanup();
                onHiddenObjectClickSignal.RemoveListener(OnHiddenObjectClickSignal);
                resetHiddenObjectLevel.RemoveListener(ResetLevel);
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[HiddenObjectSidebarItemMediator]: Cleanup: Error", e));
            }
        }

        private void OnHiddenObjectClickSignal(int id)
        {
            // Every sidebar entry receives every click signal, and only the entry whose id matches
            // reacts. The view sets its id to 0 as soon as removal starts, so this entry does not
            // react a second time to the same id.
            if (id == view.id)
            {
                view.RemoveSidebarItem();
                CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, view.RemoveSidebarItem(OnAnimationComplete));
            }
        }

        internal void OnAnimationComplete()
        {
            // Called only after the 1.5-second cross-out delay, so the next queued item appears
            // only once this entry has hidden itself.
            showNextItemInQueue.Dispatch();
        }

        private void ResetLevel()
        {
            view.ResetLevel();
        }
    }
}
