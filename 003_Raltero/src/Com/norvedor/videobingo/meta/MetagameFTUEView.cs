/*
 * Groups tutorial popups by the screen they belong to. InitView initializes every popup,
 * GetPopupForScreen hands back one screen's list, and Cleanup empties the grouping.
 */
using Lean.Localization;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace com.norvedor.videobingo.meta
{
    /// <summary>
    /// Serializable, so each entry's screen and popups can be set in the inspector.
    /// </summary>
    [System.Serializable]
    public class FTUEInfo
    {
        public ENUM_META_FTUE_SCREEN ShowInScreen;
        public List<DialogSceneView> Popups = new List<DialogSceneView>();
    }

    public class MetagameFTUEView : VBSceneView
    {
        public List<FTUEInfo> metaFTUEDialogs = new List<FTUEInfo>();

        public DialogManager dialogManager;

        public override bool InitView()
        {
            base.InitView();
            foreach (FTUEInfo info in metaFTUEDialogs)
            {
                foreach(DialogSceneView panel in info.Popups)
                {
                    panel.Init();
                }
            }
            return true;
        }

        public List<DialogSceneView> GetPopupForScreen(ENUM_META_FTUE_SCREEN screen)
        {
             // The first entry for the screen wins, and the returned list is that entry's own
             // list, not a copy.
             foreach(FTUEInfo info in metaFTUEDialogs)
            {
                if (info.ShowInScreen == screen)
                    return info.Popups;
            }
            return null;
        }

        public void CloseActivePopup()
        {
            dialogManager.RemoveCurrent();
        }

        public override void Cleanup()
        {
            metaFTUEDialogs.Clear();
            base.Cleanup();
        }

    }
}
