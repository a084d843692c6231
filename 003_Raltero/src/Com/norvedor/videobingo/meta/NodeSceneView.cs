/*
 * Displays one progression-map node. It shows a locked, unlocked or completed child object
 * according to the node's status, and plays an unlock sound on the change to UNLOCKED. The status
 * is tracked in eCurrentState, so repeated updates with the same status do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta
{
	public class NodeSceneView :VBSceneView
	{
		public int ChosenOption {set;get;}
		public int nodeID;
		public ENUM_NODE_PROGRESSION_STATUS eCurrentState{set;get;}

		public GameObject lockedView;
		public GameObject unlockedView;
		public GameObject completedView;

		public Button statusBtn;
		public RectTransform statusPos;

		public override void Cleanup ()
		{
			try
			{
				// The view references are nulled after the base cleanup, which is why
				// SetImageState checks each one for null.
				base.Cleanup ();
				lockedView = null;
				unlockedView = null;
				completedView = null;
			}
			catch(Exception e)
			{
				VBLog.LogHandledException( new LogException("[NodeSceneView]: Cleanup: Error", e) );
			}
		}
		public override bool InitView()
		{
			base.InitView();
			// A node must have a non-zero id set in the scene before init, or initialization
			// throws.
			if(nodeID == 0)
			{
				throw new UnityException("Node id not set!!!");
			}
			unlockedView.SetActive(false);
			completedView.SetActive(false);
			// The state is set to LOCKED without calling SetImageState, so lockedView keeps its
			// scene-authored visibility. An UpdateStatus(LOCKED) that follows is ignored as no
			// change.
			eCurrentState = ENUM_NODE_PROGRESSION_STATUS.LOCKED;
			return true;
		}

		public virtual void UpdateStatus(ENUM_NODE_PROGRESSION_STATUS eStatus)
		{
			// Only a real change of status refreshes the images. This keeps the unlock sound from
			// replaying on repeated UNLOCKED updates.
			if(eCurrentState != eStatus)
			{
				switch(eStatus)
				{
					case ENUM_NODE_PROGRESSION_STATUS.LOCKED:
						SetImageState(eStatus);
						break;
					
					case ENUM_NODE_PROGRESSION_STATUS.UNLOCKED:
						SetImageState(eStatus);
						CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_LocationUnlocked", false);
					break;
					
					case ENUM_NODE_PROGRESSION_STATUS.INPROGRESS:
						SetImageState(eStatus);
						break;
					
					case ENUM_NODE_PROGRESSION_STATUS.COMPLETED:
						SetImageState(eStatus);
						break;
				}
				eCurrentState = eStatus;
			}
		}

		protected virtual void SetImageState(ENUM_NODE_PROGRESSION_STATUS status)
		{
			if(lockedView!=null)
				lockedView.SetActive(status == ENUM_NODE_PROGRESSION_STATUS.LOCKED);
			// INPROGRESS shares the unlocked artwork; only COMPLETED and LOCKED have their own
			// objects.
			if(unlockedView!=null)
				unlockedView.SetActive(status == ENUM_NODE_PROGRESSION_STATUS.UNLOCKED ||status == ENUM_NODE_PROGRESSION_STATUS.INPROGRESS);
			if(completedView!=null)
				completedView.SetActive(status == ENUM_NODE_PROGRESSION_STATUS.COMPLETED);
		}
	}
}
