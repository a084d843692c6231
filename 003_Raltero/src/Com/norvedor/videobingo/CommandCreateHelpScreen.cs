/*
 * Shows the injected dialog through the base dialog command, then sends a help-button analytics
 * event and releases the command.
 */
using UnityEngine;
using Zenject;
using com.norvedor.framelib; 

namespace com.norvedor.videobingo
{
    public class CommandCreateHelpScreen : ShowDialogCommand
    {
        [Inject] public VbSendAnalytics VbSendAnalytics { get; set; }

        public override void Execute()
        {
            base.Execute();

            var vo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.BtnHelp);
            VbSendAnalytics.Dispatch(vo);

            Release();
        }
    }
   
}
