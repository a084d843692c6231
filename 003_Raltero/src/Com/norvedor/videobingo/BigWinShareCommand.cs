/*
 * Shows the big-win share popup with the injected text at most once until the wager screen is next
 * shown; a static flag blocks repeats in between.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class BigWinShareCommand : VBCommand
    {
        [Inject]
        public string bigWinText { get; set; }

        [Inject]
        public ShowDialogSignal showDialogSignal { get; set; }

        [Inject]
        public ShowWagerScreen showWagerScreen { get; set; }

        /// <summary>
        /// Static, so the guard holds across separate command instances; only WagerScreenShown
        /// clears it.
        /// </summary>
        private static bool doneBigWinShare = false;

        public override void Execute()
        {
            if(doneBigWinShare)
            {
                return;
            }

            // Subscribed only on the pass that shows the popup, and the handler removes itself, so
            // one listener exists per shown popup.
            showWagerScreen.AddListener(WagerScreenShown);

            doneBigWinShare = true;
            base.Execute();

            IDialog view = null;
            IDialogVO vo = null;

            view = ReferenceCache.instance.gameObjectRefs.GetBigWinSharePopup();

            vo = new BigWinDialogVO("", bigWinText);

            showDialogSignal.Dispatch(vo, view);           
        }

        void WagerScreenShown()
        {
            doneBigWinShare = false;

            showWagerScreen.RemoveListener(WagerScreenShown);
        }
    }
}
