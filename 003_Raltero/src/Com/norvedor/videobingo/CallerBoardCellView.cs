/*
 * One numbered cell of the caller board. It labels itself with its id plus one and shows or hides
 * a daub image to mark the number as called. Blink gives a short timed daub that can be staggered
 * across cells.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class CallerBoardCellView : VBSceneView, ICustomGridElement
    {
        [SerializeField]
        int _cellId;

        public Image onDaubImage;
        public Text text;

        public int id
        {
            get { return _cellId; }
            set { _cellId = value; }
        }

        public int gridX { get; set; }

        public int gridY { get; set; }

        public override bool InitView()
        {
            base.InitView();

            // Ids are zero-based, so the cell with id 0 shows "1".
            text.text = (id + 1).ToString();
            onDaubImage.enabled = false;

            return true;
        }

        public override void Cleanup()
        {
            try
            {
                // Any error during destruction is logged rather than rethrown.
                Destroy(onDaubImage);
                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[CallerBoardCellView]: Cleanup: Error", e));
            }
        }

        public void Reset()
        {
            onDaubImage.enabled = false;
        }

        public void Daub()
        {
            onDaubImage.enabled = true;
        }

        /// <summary>
        /// Waits 0.1 times delay seconds, shows the daub for 0.1 seconds and then clears it. With
        /// delay 5, the flash starts at 0.5 seconds.
        /// </summary>
        public IEnumerator Blink(float delay)
        {
            yield return new WaitForSeconds(0.1f * delay);
            Daub();
            yield return new WaitForSeconds(0.1f);
            Reset();
        }
    }
}
