/*
 * Initializes every VBSceneView found under this object except its own, so that nested dialog
 * views such as the start popup are ready.
 */
using System;
using UnityEngine;

namespace com.norvedor.videobingo
{
    public class FreeRoundFTUEView : VBSceneView
    {
	    public DialogSceneView StartFreeRoundPopup;
	    
	    public override bool InitView()
	    {
		    base.InitView();
		    InitChildViews(gameObject);
		    return true;
	    }
	    
	    private void InitChildViews(GameObject go)
	    {
		    try
		    {
			    VBSceneView[] views = go.GetComponentsInChildren<VBSceneView>();

			    foreach (VBSceneView view in views)
			    {
				    // GetComponentsInChildren also returns components on the object itself, which
				    // this loop skips.
				    if (view.gameObject == gameObject) 
						continue;
				    
				    view.Init();
			    }
		    }
		    catch (Exception e)
		    {
			    // An exception stops the loop for the remaining children but is only logged, and
			    // InitView still returns true.
			    Debug.LogError("[Exception][FreeRoundFTUEView]: " + e);
		    }
	    }
    }
}
