/*
 * Container for the mystery item menu. It holds the per-item views set in the inspector and shows
 * or hides the whole menu by activating its GameObject. It starts hidden from InitView and is
 * toggled through ShowDialog and HideDialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MysteryItemMenuView : VBSceneView
    {
        #region INJECTION
        public List<MysteryItemMenuObjectView> MenuItemViews;
        #endregion

        #region Public Methods

        public override bool InitView()
        {
            base.InitView();
            HideDialog();
            return true;
        }

        #endregion

        internal void ShowDialog()
        {
            gameObject.SetActive(true);
        }

        internal void HideDialog()
        {
            gameObject.SetActive(false);
        }

        #region Cleanup
        public override void Cleanup()
        {
            try
            {
                // Only drops the list reference; each item view has its own Cleanup.
                MenuItemViews = null;
                Resources.UnloadUnusedAssets();
            }
            catch (Exception e)
            {
				VBLog.LogHandledException(new LogException("[MysteryItemMenuView]: " + "Cleanup" + ": " + "Error", e));
			}
            finally
            {
                base.Cleanup();
            }
        }
        #endregion
    }
}
