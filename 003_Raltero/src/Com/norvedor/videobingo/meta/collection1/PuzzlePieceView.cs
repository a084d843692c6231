/*
 * A clickable puzzle-piece image with an id, grid coordinates and a highlight overlay. A pointer
 * click always goes through the base button handling, but Clicked is sent only while Responsive is
 * true.
 */
using System;
using com.norvedor.videobingo.zenject;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.collection1
{
    public class PuzzlePieceView : ButtonMonoBehaviour, ICustomGridElement
    {
        internal Signal Clicked;
        /// <summary>
        /// The id is serialized so it can be set on the scene object. The id property reads and
        /// writes it.
        /// </summary>
        [SerializeField] private int _puzzleId;

        public GameObject Highlight;
        public Image PuzzlePieceImage;
        public int gridX { get; set; }
        public int gridY { get; set; }

        public int id
        {
            get { return _puzzleId; }
            set { _puzzleId = value; }
        }

        public bool Responsive { get; set; }

        public override bool InitView()
        {
            Clicked = new Signal();
            // InitView always makes the piece responsive and hides its highlight, whatever state
            // it had before.
            Responsive = true;
            Highlight.SetActive(false);
            return base.InitView();
        }

        public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Base click handling runs even for an unresponsive piece; only the Clicked signal is
            // held back.
            base.OnPointerClick(eventData);
            if (Responsive)
            {
                Clicked.Dispatch();
            }
        }

        public void ShowHighlight(bool val)
        {
            if (val)
            {
                // Moving the piece to the last sibling position makes it draw above the other
                // pieces while it is highlighted.
                transform.SetAsLastSibling();
            }
            Highlight.SetActive(val);
        }

        internal void SetImage(Sprite spr)
        {
            PuzzlePieceImage.sprite = spr;
        }

        public void SetMaterial(Material mat)
        {
            PuzzlePieceImage.material = mat;
        }

        public override void Cleanup()
        {
            try
            {
                Highlight = null;
                // This destroys only the Image component; the piece's game object stays.
                Destroy(PuzzlePieceImage);
                PuzzlePieceImage = null;
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[PuzzlePieceView]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
