/*
 * Dialog built on VBView. Load attaches a click handler to every child button and Unload strips
 * every button listener; each then fires its signal. Hide only runs a shrink tween, while
 * hideSignal is dispatched from OnHide.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
    public class DialogView : VBView, IDialog
    {
        public zenject.Signal showSignal = new zenject.Signal();
        public zenject.Signal hideSignal = new zenject.Signal();
        public zenject.Signal loadSignal = new zenject.Signal();
        public zenject.Signal unloadSignal = new zenject.Signal();

        public IDialogVO vo { get; set; }
        public override bool InitView()
        {
            return base.InitView();
        }

        public virtual void OnClick(Button sender)
        {
        }

        public virtual void Load()
        {
            // Each Load adds one more listener per button; Unload removes them all.
            Button[] btns = gameObject.GetComponentsInChildren<Button>(true);
            for (int i = 0; i < btns.Length; i++)
            {
                Button btn = btns[i];
                // The per-iteration local btn is captured, so each handler reports its own button.
                btn.onClick.AddListener(()=> OnClick(btn));
            }
            loadSignal.Dispatch();
        }

        public virtual void Show()
        {
            showSignal.Dispatch();
        }

        public virtual void Hide()
        {
            // Scales the object to 0.1 over 0.15 seconds without dispatching hideSignal.
            LeanTween.scale(gameObject, new Vector3(0.1f, 0.1f, 0.1f), 0.15f);
        }

        public virtual void OnHide()
        {
            hideSignal.Dispatch();
        }

        public virtual void OnShow()
        {

        }

        public virtual void Unload()
        {
            Button[] btns = gameObject.GetComponentsInChildren<Button>(true);

            for (int i = 0; i < btns.Length; i++)
            {
                Button btn = btns[i];
                // Removes all listeners on each button, including ones not added by Load.
                btn.onClick.RemoveAllListeners();
            }
            unloadSignal.Dispatch();
        }

        public virtual void OnLoad()
        {
        }

        public virtual void OnUnload()
        {
        }

        /// <summary>
        /// Default queue priority used by DialogManager; override to jump ahead.
        /// </summary>
        public virtual ENUM_DIALOG_PRIORITY priority()
        {
            return ENUM_DIALOG_PRIORITY.LOW;
        }

        public GameObject gameObj
        {
            get { return gameObject; }
        }
    }
}
