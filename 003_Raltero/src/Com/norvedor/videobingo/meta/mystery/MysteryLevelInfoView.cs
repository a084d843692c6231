/*
 * Displays the current level's numbers: collectibles needed per pick, the token award and the
 * player's collectible total. Each text field is optional, so a missing reference is skipped
 * rather than written. Visibility is controlled by activating the GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using com.norvedor.videobingo.common;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MysteryLevelInfoView : VBSceneView
    {
        #region INJECTION
        public Text TotalCollectibleText;
        public Text CollectibleForPickText;
        public Text TokenAwardText;
        #endregion

        #region Public Methods

        public override bool InitView()
        {
            base.InitView();
            return true;
        }

        #region Init
        internal void ShowLevelInfo(bool show)
        {
            gameObject.SetActive(show);
        }

        public void SetLevelInfo(int collectibleForPick, int award, int collectibleCount)
        {
            if (CollectibleForPickText != null)
            {
                CollectibleForPickText.text = collectibleForPick.ToString();
            }

            if (TokenAwardText != null)
            {
                // The award is cast to ulong for FormatNumber, so it is expected to be
                // non-negative.
                TokenAwardText.text = Utility.FormatNumber((ulong)award);
            }

            UpdateCollectibleCount(collectibleCount);
        }

        /// <summary>
        /// Can be called on its own to refresh the total without touching the other two texts.
        /// </summary>
        public void UpdateCollectibleCount(int count)
        {
            if (TotalCollectibleText != null)
            {
                TotalCollectibleText.text = count.ToString();
            }
        }
        #endregion
        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            try
            {
                Resources.UnloadUnusedAssets();
            }
            catch (Exception e)
            {
				VBLog.LogHandledException(new LogException("[MysteryLevelInfoView]: " + "Cleanup" + ": " + "Error", e));
			}
            finally
            {
                base.Cleanup();
            }
        }
        #endregion
    }
}
