/*
 * Base scene-based dialog. Load, Show, Hide and Unload dispatch signals that a mediator routes
 * back to the On methods. InitView records the position and parent, so OnUnload can restore them
 * after DialogManager reparents the dialog to show it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
    public class DialogSceneView : VBSceneView, IDialog
    {
        /// <summary>
        /// Dispatched by Show, Hide, Load and Unload, then routed by DialogSceneViewMediator to
        /// OnShow, OnHide, OnLoad and OnUnload.
        /// </summary>
        public zenject.Signal showSignal = new zenject.Signal();
        public zenject.Signal hideSignal = new zenject.Signal();
        public zenject.Signal loadSignal = new zenject.Signal();
        public zenject.Signal unloadSignal = new zenject.Signal();

        public IDialogVO vo { get; set; }

        public override void Init()
        {
            base.Init();
        }

        public override void Cleanup()
        {
            try
            {
                base.Cleanup();
                // Runs after base cleanup; the signals are dropped and every button collected by
                // Load loses its click listeners.
                showSignal = null;
                hideSignal = null;
                loadSignal = null;
                unloadSignal = null;
                // btns stays null until Load has run.
                if (btns != null)
                {
                    for (int i = 0; i < btns.Length; i++)
                    {
                        btns[i].onClick.RemoveAllListeners();
                    }
                }
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[DialogSceneView]: Cleanup: Error", e));
            }
        }

        public override bool InitView()
        {
            base.InitView();

            // Saved so ResetDialogPosition can undo the reparenting done while the dialog was
            // shown; the view then starts inactive.
            initPosition = transform.position;
            parentTransform = transform.parent;
            gameObject.SetActive(false);
            return true;
        }

        public virtual void Load()
        {
            // Includes inactive child buttons, so Cleanup reaches them too.
            btns = gameObject.GetComponentsInChildren<Button>(true);
            loadSignal.Dispatch();
        }

        public virtual void Show()
        {
            showSignal.Dispatch();
        }
        
        public virtual void Hide()
        {
            hideSignal.Dispatch();
        }

        public virtual void OnHide()
        {
        }

        public virtual void OnShow()
        {
        }

        public virtual void OnLoad()
        {
        }

        public virtual void OnUnload()
        {
            // Runs as a coroutine, so the view must still be active when OnUnload is called.
            StartCoroutine(ResetDialogPosition());
        }

        IEnumerator ResetDialogPosition()
        {
            // Position and parent are restored only at the end of the current frame.
            yield return new WaitForEndOfFrame();
            transform.position = initPosition;
            transform.SetParent(parentTransform);
        }

        public virtual void Unload()
        {
            unloadSignal.Dispatch();
        }

        /// <summary>
        /// Subclasses override this; DialogManager's AddDialog orders the queue by it.
        /// </summary>
        public virtual ENUM_DIALOG_PRIORITY priority()
        {
            return ENUM_DIALOG_PRIORITY.LOW;
        }

        public GameObject gameObj
        {
            get { return gameObject; }
        }

        private Button[] btns;
        private Transform parentTransform;
    }
}
