/*
 * Shows and hides the caller board by scaling it between zero and its initial scale, and holds its
 * cells indexed by cell id. ShowBoard and HideBoard set isActive and dispatch
 * showCallerBoardSignal, which the mediator uses to store and announce the state. ToggleBoardView
 * marks the change as a button click before choosing between them.
 */
using UnityEngine;
using com.norvedor.videobingo.zenject;
using System.Collections.Generic;
using System;

namespace com.norvedor.videobingo
{
    public class CallerBoardView : VBSceneView
    {
        /// <summary>
        /// After InitView, _cells[i] is the cell whose id is i, so the indexer can be used with
        /// number minus one.
        /// </summary>
        private List<CallerBoardCellView> _cells;
        public int GetCellsCount { get { return _cells.Count; } }
        [HideInInspector]
        internal bool isActive = true;
        public Signal<GameStartDataVO> OnStartAnimCompleteSignal = new Signal<GameStartDataVO>();
        public bool callerBoardButtonIsClicked = false;

        internal Signal<bool> showCallerBoardSignal = new Signal<bool>();

        Vector3 _initScale;
        LTDescr _tween;

        public override bool InitView()
        {
            base.InitView();
            _initScale = transform.localScale;
            UIObjectId = UIConstants.MAIN_GAME_BALL_SPEED_PANEL;
            _cells = new List<CallerBoardCellView>();
            CallerBoardCellView[] aggregatedCells = Utility.GetComponentsInChildren<CallerBoardCellView>(gameObject, true);
            foreach (CallerBoardCellView item in aggregatedCells)
            {
                // For each child found, adds the cell whose id equals the current list count.
                // Children with ids 2, 0 and 1 yield the list [0, 1, 2]. If an id is missing,
                // Array.Find adds null at that position.
                _cells.Add(Array.Find(aggregatedCells, p => p.id == _cells.Count));
                item.InitView();
            }
            return true;
        }

        public override void Cleanup()
        {
            showCallerBoardSignal = null;
            _cells.Clear();
            base.Cleanup();
        }

        public override void ResetViewPosition(ResetViewPositionVO vo)
        {
            base.ResetViewPosition(vo);
            // On phone the board starts hidden at zero scale.
            if (vo.isPhone)
                gameObject.transform.localScale = Vector3.zero;
        }

        public override void ResetView(ResetViewVO vo)
        {
            base.ResetView(vo);
            foreach (CallerBoardCellView item in _cells)
            {
                item.Reset();
            }
        }

        public override void PlayGameStartAnim(GameStartDataVO vo)
        {
            base.PlayGameStartAnim(vo);
            OnStartAnimCompleteSignal.Dispatch(vo);
        }

        public void ToggleBoardView()
        {
            callerBoardButtonIsClicked = true;
            if (isActive)
            {
                HideBoard();
            }
            else {
                ShowBoard();
            }
        }

        public CallerBoardCellView this[int index]
        {
            get { return _cells[index]; }
        }

        public void ShowBoard()
        {
            isActive = true;
            ShowBoardAnim();
            showCallerBoardSignal.Dispatch(isActive);
        }

        /// <summary>
        /// Cancels any running tween, snaps the board to zero scale and grows it to the scale
        /// captured in InitView, taking 0.5 seconds by default.
        /// </summary>
        public void ShowBoardAnim(float duration = 0.5f)
        {
            RemoveTween();
            gameObject.transform.localScale = Vector3.zero;
            _tween = LeanTween.scale(gameObject, _initScale, duration);
        }

        void RemoveTween()
        {
            if (_tween != null)
            {
                if(_tween.id> -1)
                {
                    // LeanTween.cancel on the game object stops every tween on the board, not only
                    // _tween.
                    LeanTween.cancel(gameObject);
                    _tween = null;
                }
            }
        }

        /// <summary>
        /// Snaps the board to full scale first, then shrinks it to zero over 0.15 seconds.
        /// </summary>
        public void HideBoardAnim()
        {
            RemoveTween();
            gameObject.transform.localScale = _initScale;
            _tween = LeanTween.scale(gameObject, Vector3.zero, 0.15f);
        }

        public void HideBoard()
        {
            isActive = false;
            HideBoardAnim();
            showCallerBoardSignal.Dispatch(isActive);
        }
    }
}
