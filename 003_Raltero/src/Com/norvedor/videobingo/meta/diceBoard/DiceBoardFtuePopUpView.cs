/*
 * Pop-up view for one FTUE step, identified by ftueId. Showing and hiding toggle its own
 * GameObject, and cleanup asks Unity to unload unused assets before base cleanup, logging any
 * error.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using com.norvedor.CommonRewards;
using com.norvedor.CommonRewards.VO;
using com.norvedor.CommonRewards.View;
using com.norvedor.videobingo.loading;
using com.norvedor.videobingo.view;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class DiceBoardFtuePopUpView : VBSceneView
    {
        public UnityEngine.UI.Button okButton;

        /// <summary>
        /// Set per pop-up instance, since Unity serializes public fields; the mediator compares it
        /// with the id carried by ShowDiceBoardFtue.
        /// </summary>
        public int ftueId;

        public override bool InitView()
        {
            base.InitView();
			
			return true;
        }

        internal void ShowFtuePopUp()
        {
            gameObject.SetActive(true);
        }

        internal void HideFtuePopUp()
        {
            gameObject.SetActive(false);
        }

        public override void Cleanup()
        {
            try
            {
                Resources.UnloadUnusedAssets();
            }
            catch(Exception exp)
            {
                VBLog.LogHandledException(new LogException("[DiceBoardFtuePopUpView]: Cleanup: Error : ", exp));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
