/*
 * Tooltip view for a map node. It sets three text labels and shows or hides the tooltip by
 * activating or deactivating its own GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta
{
    public class NodeTooltipView : VBSceneView
    {
        public Text NodeName;
        public Text Status;
        public Text CollectibleReq;

        public override bool InitView()
        {
            base.InitView();
            return true;
        }

        public void SetTooltipText(string nodeName, string status, string collectibleReq)
        {
            // All three Text references must be assigned in the scene; each label is overwritten
            // on every call.
            this.NodeName.text = nodeName;
            this.Status.text = status;
            this.CollectibleReq.text = collectibleReq;
        }

        internal void ShowTooltip()
        {
            this.gameObject.SetActive(true);
        }

        internal void HideTooltip()
        {
            this.gameObject.SetActive(false);
        }

        public override void Cleanup()
        {
            try
            {
                // Failures during base cleanup are logged as handled exceptions rather than
                // rethrown.
                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[NodeTooltipView]: Cleanup: Error", e));
            }
        }
    }
}
