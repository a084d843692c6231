/*
 * Shows a node tooltip each time ShowNodeTooltip fires. It moves the view to the marker position,
 * fills the text and shows the view. A LeanTween delayed call hides it again after three seconds.
 * Cleanup unsubscribes from the signal and cancels the last scheduled hide.
 */
using System;
using System.Collections;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta
{
    public class NodeTooltipMediator : VBSceneMediator
    {
        private NodeTooltipView _view;
        [Inject]
        public new NodeTooltipView view
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject] public ShowNodeTooltip showNodeTooltip {get;set;}

        private static readonly float HIDE_AFTER_SECONDS = 3f;

        private int _currTweenId;

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            // Hidden at start so the tooltip appears only when the signal is dispatched.
            view.HideTooltip();
            showNodeTooltip.AddListener(OnShowTooltip);
        }

        public void OnShowTooltip(NodeTooltipVO tooltipVO)
        {            
            view.transform.position = tooltipVO.markerPos;
            view.SetTooltipText(tooltipVO.nodeName, tooltipVO.nodeStatus, tooltipVO.collectiblesReq);
            view.ShowTooltip();

            // The hide is scheduled instead of awaited. The tween's id is stored so Cleanup can
            // cancel a hide that is still pending once the mediator is torn down.
            var tweenObj = LeanTween.delayedCall(HIDE_AFTER_SECONDS, (Action)view.HideTooltip);
            _currTweenId = tweenObj.uniqueId;
        }

        private IEnumerator HideAfterSeconds(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            this.gameObject.SetActive(false);
        }

        public override void Cleanup()
        {
            try
            {
                showNodeTooltip.RemoveListener(OnShowTooltip);
                LeanTween.cancel(_currTweenId);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[NodeTooltipMediator]: Cleanup: Error", e));
            }
            finally
            {
                // In finally, so the base cleanup still runs if unsubscribing or cancelling
                // throws.
                base.Cleanup();
            }
        }
    }
}
