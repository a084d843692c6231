/*
 * Shows a puzzle made of PuzzlePieceView objects. When InitView runs, it records each piece's
 * local position, in array order, as that slot's home position. A layout takes an order list (slot
 * index to piece id) and places each piece at its slot, optionally offset by padding that leaves
 * gaps between pieces. An animated layout stacks all pieces, then moves them out one by one and
 * sends SetPuzzleState when done. A swap exchanges two pieces' array entries and positions and
 * sends AnimationComplete. Every HideQuick sends Closed. The normal and tint materials are static
 * and shared by all instances.
 */
using System;
using System.Collections.Generic;
using com.norvedor.videobingo.zenject;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.collection1
{
    public class PuzzleView : VBSceneView
    {
		/// <summary>
		/// InitView replaces all three signals, so listeners must be added after InitView, as
		/// PuzzleMediator does.
		/// </summary>
		internal Signal AnimationComplete = new Signal();
		internal Signal Closed = new Signal();
		internal Signal SetPuzzleState = new Signal();
		public PuzzlePieceView[] Pieces;
        public Text TxtTitle;
        public GameObject CloseBtn1;
        public GameObject CloseBtn2;
        public GameObject TxtHelp;
        public GameObject _OverlayBG;

		public MetaGameObjectRefs metaGameObjectRefs;

		/// <summary>
		/// This holds the home positions by slot index, captured from Pieces at InitView before any
		/// swap changes the array.
		/// </summary>
		List<Vector3> _positions;
        List<int> _initOrder;
        Image _bgImage;

        /// <summary>
        /// Being static, these materials are shared by every PuzzleView, and any instance's Cleanup
        /// clears them for all.
        /// </summary>
        static Material _normalMaterial;
        static Material _tintMaterial;

        public override bool InitView()
        {
			var numberOfPieces = Pieces.Length;
			// A view with no pieces cannot be laid out, so it throws here.
			if(numberOfPieces < 1)
			{
				throw new Exception(string.Format("Puzzle pieces cannot be 0"));
			}
			_positions = new List<Vector3>(numberOfPieces);

			for(int i=0;i<numberOfPieces;i++)
			{
				Vector3 pos = Pieces[i].transform.localPosition;
				_positions.Add(pos);
			}
			_bgImage = gameObject.GetComponent<Image>();

            ShowCloseButton(false);
            ShowCompleteButton(false);
            AnimationComplete = new Signal();
            Closed = new Signal();
            SetPuzzleState = new Signal();
            return base.InitView();
        }

        /// <summary>
        /// CloseBtn1 is always hidden here. CloseBtn2 follows val, and the help text shows only
        /// when CloseBtn2 is hidden.
        /// </summary>
        internal void ShowCompleteButton(bool val)
        {
            CloseBtn1.SetActive(false);
            CloseBtn2.SetActive(val);
            TxtHelp.SetActive(!val);
        }

        internal void ShowCloseButton(bool val)
        {
            CloseBtn1.SetActive(val);
            CloseBtn2.SetActive(false);
            TxtHelp.SetActive(!val);
        }

        internal void SetName(string str)
        {
            TxtTitle.text = str;
        }

        internal static void SetNormalMaterial(Material mat)
        {
            _normalMaterial = mat;
        }

        internal static void SetTintMaterial(Material mat)
        {
            _tintMaterial = mat;
        }

        internal void AnimateToClosestPosition()
        {
            var numPieces = Pieces.Length;
            for (int i = 0; i < numPieces; i++)
            {
                // Piece id i goes to home slot i without padding. A finished puzzle therefore has
                // each id in its own slot, and the gaps close over 0.2 seconds.
                LeanTween.moveLocal(GetPiecebyId(i).gameObject, _positions[i], 0.2f);
            }
        }

        internal void ShowPiecesPositionAnimated(List<int> order)
        {
            _initOrder = order;
            SetAllResponsive(false);
            int l = order.Count;
            for (int i=0; i<l; i++)
            {
                var item = GetPiecebyId(order[i]);
                // Every piece starts on padded slot 0. Moving each to the last sibling in turn
                // leaves the last piece in the order on top.
                item.transform.localPosition = GetPositionPadded(0, true);
                item.transform.SetAsLastSibling();
            }

			metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(false);
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
			// After a 0.5 second pause, the pieces start moving out. Until SetPuzzleState restores
			// them, the pieces and the back and help buttons stay disabled.
			LeanTween.delayedCall(0.5f, delegate {
                InitPuzzlePiecesAnim();
            });
        }

        internal void ShowPiecesPositionQuick(List<int> order, bool pad)
        {
            _initOrder = order;
            int l = order.Count;
            for (int i=0; i<l; i++)
            {
                var item = GetPiecebyId(order[i]);
				item.transform.localPosition = GetPositionPadded(i, pad);
            }
        }

        internal void SetBgImage(Sprite spr)
        {
            _bgImage.sprite = spr;
        }

        internal void InitPuzzlePiecesAnim()
        {
            // The chain starts from the last slot and works down toward slot 1.
            OnPcMoveAnim(_initOrder.Count - 1);
        }

        internal void OnPcMoveAnim(int next)
        {
            // The piece in slot next moves to padded slot next over 0.5 seconds, and its
            // completion starts slot next-1. At next equal to 1, the completion restores the
            // buttons and sends SetPuzzleState instead. The slot 0 piece never moves because it
            // already sits at padded slot 0. For example, with 4 pieces, slots 3, 2 and 1 move in
            // turn. With a single piece, the chain starts at 0, takes the else branch and stops at
            // -1.
            if (next > -1)
            {
                LTDescr descr = LeanTween.moveLocal(GetPiecebyId(_initOrder[next]).gameObject, GetPositionPadded(next, true), 0.5f)
                    .setEase(LeanTweenType.easeOutCubic);
                
                if (next == 1)
                {
                    descr.setOnComplete(delegate
                    {
						metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(true);
                        metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
                        SetPuzzleState.Dispatch();
                    });
                }
                else
                {
                    descr.setOnComplete(delegate(object param)
                        {
                            // LeanTween passes the completion parameter as an object, so it is
                            // cast back to the slot index.
                            OnPcMoveAnim((int)param);
                        })
                        .setOnCompleteParam(next - 1);
                }
            }
        }

        internal void ShowQuick()
        {
            gameObject.SetActive(true);
        }

        internal void HideQuick()
        {
            gameObject.SetActive(false);
            // Closed is sent on every quick hide, including the one at mediator init and the one
            // at the end of HideAnimate.
            Closed.Dispatch();
        }

        internal void ShowAnimate()
        {
            ShowQuick();            
            MetaUtility.AnimateScale(gameObject, 0f, 1f, 0.3f, OnShowComplete,
                LeanTweenType.easeOutCirc);
        }

        internal void HideAnimate()
        {
            // The overlay goes off before the shrink and comes back only when a ShowAnimate
            // completes.
            _OverlayBG.SetActive(false);
            MetaUtility.AnimateScale(gameObject, 1f, 0f, 0.3f, HideQuick, LeanTweenType.easeInCirc);
        }

        void OnShowComplete()
        {
            _OverlayBG.SetActive(true);
        }

        public void OnCloseClick()
        {
            HideAnimate();
        }

        internal void SwapPieces(int a, int b)
        {
            // Both lookups throw if an id is absent. The array entries are swapped so that later
            // index lookups match the new layout.
            var piece1 = GetPiecebyId(a);
            var piece2 = GetPiecebyId(b);
			int index1 = GetPieceIndex(a);
			int index2 = GetPieceIndex(b);
			
			Pieces [index1] = piece2;
			Pieces [index2] = piece1;
			
            // Both pieces are raised above the rest so they do not pass under other pieces while
            // moving.
            piece1.transform.SetAsLastSibling();
            piece2.transform.SetAsLastSibling();
			Vector3 pos = piece1.transform.localPosition;
			Vector3 pos2 = piece2.transform.localPosition;
            // Each piece moves to the other's current position over 0.5 seconds. Only piece1's
            // tween sends AnimationComplete, so the signal fires once per swap.
            LeanTween.moveLocal(piece1.gameObject, pos2, 0.5f).setOnComplete(delegate { AnimationComplete.Dispatch(); }).setEase(LeanTweenType.easeOutSine);
            LeanTween.moveLocal(piece2.gameObject, pos, 0.5f).setEase(LeanTweenType.easeOutSine);
        }

        /// <summary>
        /// Only the first piece with a matching id is changed. An unknown id changes nothing and
        /// throws nothing.
        /// </summary>
        internal void SetResponsiveness(int id, bool value)
        {
            foreach (PuzzlePieceView item in Pieces)
            {
                if (id == item.id)
                {
                    item.Responsive = value;
					return;
                }
            }
        }

        internal void SetPieceGrayed(int id, bool gray)
        {
            foreach (PuzzlePieceView item in Pieces)
            {
                if (id == item.id)
                {
                    item.SetMaterial(gray ? _tintMaterial : _normalMaterial);
                    return;
                }
            }
        }

        void SetAllResponsive(bool val)
        {
            foreach (PuzzlePieceView item in Pieces)
            {
                item.Responsive = val;
            }
        }

		private int GetPieceIndex(int id)
		{
			int l = Pieces.Length;
			for(int i=0;i<l;i++)
			{
				if(Pieces[i].id == id)
				{
					return i;
				}
			}		
			throw new Exception(string.Format("Puzzle piece with id {0} is not found", id));
		}

        PuzzlePieceView GetPiecebyId(int id)
        {
            foreach (PuzzlePieceView item in Pieces)
            {
                if (item.id == id)
                {
                    return item;
                }
            }
            throw new Exception(string.Format("Puzzle piece with id {0} is not found", id));
        }

        /// <summary>
        /// With padding, x shifts by (column - 1) * 8 and y drops by (row + 0.5) * 8. For example,
        /// with 3 columns, slot 4 is column 1, row 1, giving x + 0 and y - 12. Slot 0 gives x - 8
        /// and y - 4.
        /// </summary>
        Vector3 GetPositionPadded(int id, bool pad)
        {
            if (!pad)
                return _positions[id];
            var position = new Vector3();
            int cols = CollectionStaticData.SizeCol();
            position.x = _positions[id].x + (id % cols - 1) * 8;
            position.y = _positions[id].y - ((id/cols) + 0.5f) * 8;
            position.z = _positions[id].z;
            return position;
        }

        public override void Cleanup()
        {
            try
            {
                CloseBtn1 = null;
                CloseBtn2 = null;
                TxtHelp = null;
				_OverlayBG = null;

                // Clearing the static materials affects every other PuzzleView until
                // SetNormalMaterial and SetTintMaterial run again.
                _normalMaterial = null;
                _tintMaterial = null;
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[PuzzleView]: Cleanup: Error", e));
                UnityEngine.Debug.LogException(e);
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
