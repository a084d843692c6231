/*
 * Shows queued dialogs one at a time, highest priority first. AddDialog keeps the list sorted and
 * ShowNext pops its head whenever no dialog is current and the manager is enabled. RemoveDialog
 * closes the current dialog and calls ShowNext again. Showing a dialog dispatches a DIALOG pause
 * and raises the full-screen blocker. When the queue is empty, or nothing is current while
 * disabled, a DIALOG resume is dispatched instead. UpdateBlocker swaps the full-screen blocker for
 * four strips that surround one rectangle left uncovered.
 */
using System;
using com.norvedor.videobingo;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using System.Collections.Generic;

namespace com.norvedor.videobingo
{
    public class DialogManager : VBSceneMonoBehaviour
    {
        [Inject] PauseGameSignal pauseGameSignal;
        [Inject] ResumeGameSignal resumeGameSignal;
        [Inject] CommonGameObjectRefs commonGameObjectRefs;
        
        /// <summary>
        /// The fullscreen image covers the canvas while a dialog is up; the other four frame the
        /// hole set by UpdateBlocker.
        /// </summary>
        public Image top, bottom, left, right, fullscreen;

        /// <summary>
        /// Pending dialogs ordered by priority, highest first; a dialog leaves this list when
        /// PopQueue shows it.
        /// </summary>
        private List<IDialog> _dialogArray = new List<IDialog>();
        
        private bool _enabled;
        public IDialog CurrentDialog { get; private set; }

        /// <summary>
        /// Setting true tries to show the next dialog at once. Setting false leaves the current
        /// dialog on screen and only stops later pops.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                if (_enabled)
                    ShowNext();
            }
        }

        void Start()
        {
            base.Init();
            // Assigns the field rather than Enabled, so start-up does not try to pop anything; all
            // blockers begin hidden.
            _enabled = true;
            CurrentDialog = null;
            ResetBlocker();
        }

        /// <summary>
        /// New dialogs go before the first entry of strictly lower priority. With numeric
        /// priorities 3, 2, 2, 1, a new 2 lands at index 3, so equal priorities keep arrival order.
        /// A dialog already queued is logged and the exception is thrown.
        /// </summary>
        public bool AddDialog(IDialog dialog)
        {
            if (GetIndex(dialog) == -1)
            {
                bool inserted = false;
                int length = _dialogArray.Count;
                for (int i = 0; i < length; i++)
                {
                    if (_dialogArray[i].priority() < dialog.priority())
                    {
                        _dialogArray.Insert(i, dialog);
                        inserted = true;
                        break;
                    }
                }

                // Kept inactive while waiting; PopQueue reactivates it.
                dialog.gameObj.SetActive(false);
                if (!inserted)
                    _dialogArray.Add(dialog);

                // May show this very dialog immediately if nothing is current.
                ShowNext();
                return true;
            }

            LogException e = new LogException("[DialogManager]: Dialog already added / not removed from list last time when it is open!!!");
            VBLog.LogHandledException(e);
            throw e;
        }

        /// <summary>
        /// Does nothing while a dialog is current. With none current it pops the next dialog if
        /// enabled, otherwise it resumes the game.
        /// </summary>
        public void ShowNext()
        {
            if (CurrentDialog == null && Enabled)
                PopQueue();
            else if (CurrentDialog == null)
                resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.DIALOG);
        }

        public bool RemoveDialog(IDialog dialog)
        {
            // Only the current dialog is removed; null or a still-queued dialog returns false and
            // leaves the queue untouched.
            if (dialog != null && dialog == CurrentDialog)
            {
                // Hide and then Unload fire the view's hide and unload signals; blockers are
                // cleared before the next dialog can appear.
                dialog.Hide();
                dialog.Unload();
                ResetBlocker();
                CurrentDialog = null;
                ShowNext();
                return true;
            }

            return false;
        }

        public bool RemoveCurrent()
        {
            return RemoveDialog(CurrentDialog);
        }

        private void PopQueue()
        {
            // An empty queue ends the dialog pause.
            if (_dialogArray.Count <= 0)
            {
                resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.DIALOG);
                return;
            }

            pauseGameSignal.Dispatch(ENUM_PAUSE_TYPE.DIALOG);
            ShowFullScreenBlocker();
            // The head is activated and loaded, then reparented under the manager at zero local
            // position and unit scale, then shown; it is removed from the list last.
            CurrentDialog = _dialogArray[0];
            CurrentDialog.gameObj.SetActive(true);
            CurrentDialog.Load();
            CurrentDialog.gameObj.transform.SetParent(transform);
            CurrentDialog.gameObj.transform.localPosition = Vector3.zero;
            CurrentDialog.gameObj.transform.localScale = Vector3.one;
            CurrentDialog.Show();
            _dialogArray.RemoveAt(0);
        }

        /// <summary>
        /// Compares by reference and returns -1 when absent.
        /// </summary>
        private int GetIndex(IDialog dialog)
        {
            int index = -1;
            int length = _dialogArray.Count;
            for (int i = 0; i < length; i++)
            {
                if (_dialogArray[i] == dialog)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        private void ResetBlocker()
        {
            top.gameObject.SetActive(false);
            right.gameObject.SetActive(false);
            left.gameObject.SetActive(false);
            bottom.gameObject.SetActive(false);
            fullscreen.gameObject.SetActive(false);

        }

        public void ShowFullScreenBlocker()
        {
            ResetBlocker();
            fullscreen.gameObject.SetActive(true);
        }

        public void ClearBlockers()
        {
            ResetBlocker();
        }

        /// <summary>
        /// Treats (0,0) as the canvas centre and rect.x, rect.y as the hole's centre. Example:
        /// canvas 1000x2000 with a 200x400 rect at (0,0) gives top and bottom strips 1000x800 at
        /// y=±600. The left and right strips are 400x400 at x=±300, y=0.
        /// </summary>
        public void UpdateBlocker(Rect rect)
        {
            top.gameObject.SetActive(true);
            left.gameObject.SetActive(true);
            right.gameObject.SetActive(true);
            bottom.gameObject.SetActive(true);
            fullscreen.gameObject.SetActive(false);

            float screenX = rect.x;
            float screenY = rect.y;
            float screenXhalfWidth = rect.width * 0.5f;
            float screenYhalfHeight = rect.height * 0.5f;

            float canvasWidth = commonGameObjectRefs.GetRoot().GetComponent<RectTransform>().rect.width;
            float canvasHeight = commonGameObjectRefs.GetRoot().GetComponent<RectTransform>().rect.height;
            float canvasXhalfWidth = canvasWidth * 0.5f;
            float canvasYhalfHeight = canvasHeight * 0.5f;

            #region TOP

            // Height runs from the hole's top edge to the canvas top, and y is the midpoint of
            // that span.
            var topRect = new Rect(0, screenY + screenYhalfHeight + (canvasYhalfHeight - (screenY + screenYhalfHeight)) / 2, canvasWidth, (canvasYhalfHeight - (screenY + screenYhalfHeight)));

            top.GetComponent<RectTransform>().localPosition = new Vector3(topRect.x, topRect.y, 1);
            top.GetComponent<RectTransform>().sizeDelta = new Vector2(topRect.width, topRect.height);

            #endregion

            #region BOTTOM

            var bottomRect = new Rect(0, screenY - screenYhalfHeight - (canvasYhalfHeight + (screenY - screenYhalfHeight)) / 2, canvasWidth, (canvasYhalfHeight + (screenY - screenYhalfHeight)));
            bottom.GetComponent<RectTransform>().localPosition = new Vector3(bottomRect.x, bottomRect.y, 1);
            bottom.GetComponent<RectTransform>().sizeDelta = new Vector2(bottomRect.width, bottomRect.height);

            #endregion

            #region LEFT

            // Left and right fill only the height left between the top and bottom strips. Their y
            // shifts by half the difference of those strip heights to stay centred in that band.
            var leftRect = new Rect(screenX - screenXhalfWidth - (canvasXhalfWidth + (screenX - screenXhalfWidth)) / 2, -(topRect.height * 0.5f) + bottomRect.height * 0.5f, canvasXhalfWidth + (screenX - screenXhalfWidth), canvasHeight - topRect.height - bottomRect.height);
            left.GetComponent<RectTransform>().localPosition = new Vector3(leftRect.x, leftRect.y, 1);
            left.GetComponent<RectTransform>().sizeDelta = new Vector2(leftRect.width, leftRect.height);

            #endregion

            #region RIGHT

            var rightRect = new Rect(screenX + screenXhalfWidth + (canvasXhalfWidth - (screenX + screenXhalfWidth)) / 2, -(topRect.height * 0.5f) + bottomRect.height * 0.5f, canvasXhalfWidth - (screenX + screenXhalfWidth), canvasHeight - topRect.height - bottomRect.height);
            right.GetComponent<RectTransform>().localPosition = new Vector3(rightRect.x, rightRect.y, 1);
            right.GetComponent<RectTransform>().sizeDelta = new Vector2(rightRect.width, rightRect.height);

            #endregion
        }

        /// <summary>
        /// Drops the queue and destroys the five Image components; any error is logged.
        /// </summary>
        void OnDestroy()
        {
            try
            {
                _dialogArray.Clear();
                _dialogArray = null;
                Destroy(top);
                Destroy(bottom);
                Destroy(left);
                Destroy(right);
                Destroy(fullscreen);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[DialogManager]: Cleanup: Error", e));
            }
        }
    }
}
