/*
 * A UI panel that shows a node's name, collectibles and token text, and is shown or hidden by
 * toggling its whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaSagaNodeInfoView : VBSceneView
    {
        public Text TxtNodeName;
        public Text TxtCollectibles;
        public Text TxtTokens;
        public bool canShowAccumulatedReward;
        public override bool InitView()
        {
            base.InitView();
            return true;
        }

        /// <summary>
        /// An empty or null name leaves the current name text in place, while collectibles and
        /// tokens are written as given; any unassigned Text field is skipped.
        /// </summary>
        public void SetNodeInfo(string nodeName, string collectibles, string tokens)
        {
            if (!string.IsNullOrEmpty(nodeName) && TxtNodeName != null)
            {
                TxtNodeName.text = nodeName;
            }

            if (TxtCollectibles != null)
            {
                TxtCollectibles.text = collectibles;
            }

            if (TxtTokens != null)
            {
                TxtTokens.text = tokens;
            }
        }

        internal void ShowNodeInfo(bool show)
        {
            this.gameObject.SetActive(show);
        }
    }
}
