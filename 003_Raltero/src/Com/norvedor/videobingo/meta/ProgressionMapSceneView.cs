/*
 * Lays out the progression map as horizontal screens and owns the list of node views. The active
 * screen sits at the origin, and the other screens are pushed off to the right. Nodes are found by
 * node id so their status can be updated. Navigation arrow buttons can be hidden or made
 * non-interactive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta
{
	public class ProgressionMapSceneView : VBSceneView
	{
		public List<NodeSceneView> nodes = new List<NodeSceneView>();
		public List<GameObject> screens = new List<GameObject>();
		public bool _ShowToolTip = false;
		public enum ENUM_MAP_SCREEN : int
		{
			FIRST_PAGE = 0,
			LAST_PAGE = 1
		}
		public ENUM_MAP_SCREEN MapScreenOnTLCComplete;
		public Button nextBtn;
		public Button prevBtn;

		public int activeScreen { set; get; }

		public override bool InitView()
		{
			base.InitView();
			InitChildViews(gameObject);
			// -1 makes sure the following MoveToScreen(0) passes its "already active" check and
			// actually positions the screens.
			activeScreen = -1;
			MoveToScreen(0);
			return true;
		}

		private void InitChildViews(GameObject go)
		{
            try
            {
                var childViews = go.GetComponentsInChildren<VBSceneView>();
                foreach (var view in childViews)
                {
                    // GetComponentsInChildren includes this object's own VBSceneView, so it is
                    // skipped to avoid initializing the map from inside its own InitView.
                    if (view.gameObject != gameObject)
                    {
                        view.Init();
                    }
                }
            }
            catch(System.Exception e)
            {
                VBLog.LogHandledException(new System.Exception("[ProgressionMapSceneView]: Exception : " +e.Message));
            }
		}

		public NodeSceneView this[int index]
		{
			// One-based: this[1] returns nodes[0], and index 0 falls outside the list.
			get { return nodes[index-1];}
		}

		public override void Cleanup()
		{
			nodes.Clear();
			nodes = null;
			screens.Clear();
			screens = null;
			base.Cleanup();
		}

		public virtual void MoveToScreen(int screenIndex)
		{
			// Screens other than the target are placed at cumulative offsets of their width plus
			// 2000. Example: three 1000-wide screens with index 1 put screen 0 at x=3000, screen 1
			// at 0 and screen 2 at x=6000. An index outside the list moves every screen off to the
			// right.
			if (activeScreen != screenIndex)
			{
				float offset = 0;
				for (int i = 0; i < screens.Count; i++)
				{
					var screen = screens[i];
					if (i != screenIndex)
					{
						offset = offset + screen.GetComponent<RectTransform>().rect.width + 2000;
						screen.transform.localPosition = new Vector3(offset, screen.transform.localPosition.y, screen.transform.localPosition.z);
					}
					else
					{
						screen.transform.localPosition = Vector3.zero;
					}
				}

				activeScreen = screenIndex;
			}
		}


		/// <summary>
		/// Linear search by nodeID, not by list position. A missing id is logged and returns null,
		/// which UpdateNodeAt skips.
		/// </summary>
		public NodeSceneView GetNodeForLevel(int id)
		{
			foreach (NodeSceneView sceneView in nodes)
			{
				if (sceneView.nodeID == id)
				{
					return sceneView;
				}
			}

			VBLog.LogHandledException(new System.Exception("ID not found : " + id));
			return null;
		}

        public void UpdateNodeAt(int id, ENUM_NODE_PROGRESSION_STATUS status)
        {
            NodeSceneView nodeView = GetNodeForLevel(id);
            if (nodeView != null)
            {
                nodeView.UpdateStatus(status);
            }
        }

        /// <summary>
        /// The Enable*Btn methods show or hide the arrows, while EnableArrowButtons keeps them
        /// visible and only toggles whether they can be clicked.
        /// </summary>
        public void EnablePrevBtn(bool enable)
        {
            if(prevBtn != null)
            {
                prevBtn.gameObject.SetActive(enable);
            }
        }

        public void EnableNextBtn(bool enable)
        {
            if(nextBtn != null)
            {
                nextBtn.gameObject.SetActive(enable);
            }
        }

        public void EnableArrowButtons(bool enable)
        {
            if(prevBtn != null)
            {
                prevBtn.interactable = enable;
            }

            if(nextBtn != null)
            {
                nextBtn.interactable = enable;
            }
        }
    }
}
