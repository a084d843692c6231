/*
 * Runs the node progression map. On init it loads screen info from the binder, checks it against
 * the view's screens, and wires the next, previous and node buttons. When progression data
 * updates, it applies every node status to the view, moves to the screen holding the current node,
 * refreshes the navigation buttons, and opens the mini game if the current node is in progress or
 * unlocked. The click and UI-interaction hooks are virtual no-ops for subclasses to fill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using DG.Tweening;
using System.Linq;

namespace com.norvedor.videobingo.meta
{
    public class ProgressionMapSceneViewMediator : VBSceneMediator
    {
        private ProgressionMapSceneView _view;
        [Inject]
        private MetaGameBinder binder;
        [Inject]
        public INodeProgressionModel progressionModel
        {
            get; set;
        }
        [Inject]
        public OnUpdateProgressionData onUpdateProgressionData
        {
            get; set;
        }
        [Inject]
        public OpenProgressionMiniGame openMiniGame
        {
            get; set;
        }
        [Inject]
        public VbSendAnalytics vbSendAnalytics
        {
            get; set;
        }
        [Inject]
        public EnableUIInteraction enableUIInteraction
        {
            get; set;
        }


        public new ProgressionMapSceneView view
        {
            get
            {
                return this._view;
            }
            set
            {
                this._view = value;
                base.view = this._view;
            }
        }

        /// <summary>
        /// Used only to remove this coroutine manager during cleanup.
        /// </summary>
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.ProgressionMapSceneViewMediator";        

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            onUpdateProgressionData.AddListener(OnUpdateProgression);
            enableUIInteraction.AddListener(OnEnableUIInteraction);
            // Screen info must be set before UpdateNavigationBtns, which reads levelsPerScreen
            // from it.
            progressionModel.screenInfo = binder.GetProgressionScreenInfo();
            // A mismatch throws before the navigation and node buttons are wired. For example,
            // info saying 4 screens while the view has 3 fails here.
            if (progressionModel.screenInfo.numScreens != view.screens.Count)
            {
                throw new UnityException(string.Format("Available Screen count({0}) not matching with Screen count in screen info({1})", view.screens.Count, progressionModel.screenInfo.numScreens));
            }
            UpdateNavigationBtns();
            // Navigation is wired only when both buttons exist.
            if ((view.nextBtn != null) && (view.prevBtn != null))
            {
                view.nextBtn.onClick.AddListener(OnClickNext);
                view.prevBtn.onClick.AddListener(OnClickPrev);
            }

            if (view._ShowToolTip)
            {
                for (int index = 0; index < view.nodes.Count; index++)
                {
                    NodeSceneView nodeView = view.nodes[index];
                    // nodeView is declared inside the loop, so each lambda captures its own node.
                    nodeView.statusBtn.onClick.AddListener(() => OnClickNode(nodeView));
                }
            }
        }

        public virtual void OnClickNode(NodeSceneView nodeView)
        {
            //NOTES: Override Required
        }

        void OnClickNext()
        {
            view.MoveToScreen(view.activeScreen + 1);
            UpdateNavigationBtns();
        }

        void OnClickPrev()
        {
            view.MoveToScreen(view.activeScreen - 1);
            UpdateNavigationBtns();
        }

        public virtual void OnEnableUIInteraction(bool enable)
        {
            // NOTES : Override if required.
        }

        public override void Cleanup()
        {
            // Any failing step is logged, and base.Cleanup still runs from finally.
            try
            {
                onUpdateProgressionData.RemoveListener(OnUpdateProgression);
                enableUIInteraction.RemoveListener(OnEnableUIInteraction);
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
                if ((view.nextBtn != null) && (view.prevBtn != null))
                {
                    view.nextBtn.onClick.RemoveListener(OnClickNext);
                    view.prevBtn.onClick.RemoveListener(OnClickPrev);
                }
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[ProgressionMapSceneViewMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }

        protected virtual void OnUpdateProgression()
        {
            for (int index = 0; index < progressionModel.NodeStatus.Count; index++)
            {
                KeyValuePair<int, string> keyValuePair = progressionModel.NodeStatus.ElementAt(index);
                // Status strings are parsed case-insensitively, so "unlocked" and "UNLOCKED" give
                // the same value. A string naming no member makes Enum.Parse throw.
                view.UpdateNodeAt(keyValuePair.Key, (ENUM_NODE_PROGRESSION_STATUS)Enum.Parse(typeof(ENUM_NODE_PROGRESSION_STATUS), keyValuePair.Value, true));
            }
            // Jumps to the current node's screen before refreshing the buttons, because the
            // buttons depend on activeScreen.
            int screenNum = GetScreenNumber();
            view.MoveToScreen(screenNum);
            UpdateNavigationBtns();
            // Both in-progress and unlocked current nodes open the mini game; any other status
            // leaves the map as it is.
            if (progressionModel.CurrentNodeStatus == ENUM_NODE_PROGRESSION_STATUS.INPROGRESS)
            {
                openMiniGame.Dispatch();
            }
            else if (progressionModel.CurrentNodeStatus == ENUM_NODE_PROGRESSION_STATUS.UNLOCKED)
            {
                openMiniGame.Dispatch();
            }
        }

        protected virtual void UpdateNavigationBtns()
        {
            // Previous is enabled on every screen except the first.
            view.EnablePrevBtn(view.activeScreen > 0);
            // Next needs a later screen, plus either a current node of 0 or one past the first
            // screen's range. With levelsPerScreen 5 on screen 0, node 3 keeps next off and node 7
            // turns it on.
            view.EnableNextBtn((view.activeScreen != (view.screens.Count - 1)) && (progressionModel.CurrentNode > progressionModel.screenInfo.levelsPerScreen || progressionModel.CurrentNode == 0));
        }

        protected virtual int GetScreenNumber()
        {

            // A current node of 0 is treated as the first screen.
            if (progressionModel.CurrentNode != 0)
            {
                // Integer division runs before CeilToInt, so the result is already floored; with
                // levelsPerScreen 5, node 7 gives 6/5 = 1 and node 11 gives 2.
                return Mathf.CeilToInt((progressionModel.CurrentNode - 1) / progressionModel.screenInfo.levelsPerScreen);
            }
            return 0;
        }

    }
}
