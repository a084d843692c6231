/*
 * Requests the initial hidden-object session state through the base command's avc. The reply goes
 * to the base OnSessionDataReceived, with true as the first argument when the reply is null.
 */
using Newtonsoft.Json;
using com.norvedor.videobingo.util;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class UpdateMetaHiddenObjectSessionStateCommand : UpdateMetaGameSessionStateCommand
    {
        public override void Execute()
        {
            base.Execute();
            avc.GetInitialState<MetaHiddenObjectSessionState>(OnCallback);
            VBLog.LeaveBreadcrumb("[UpdateMetaHiddenObjectSessionStateCommand] Executed");
        }

        private void OnCallback(MetaHiddenObjectSessionState result)
        {
            VBLog.LeaveBreadcrumb("[UpdateMetaHiddenObjectSessionStateCommand]: Response : " + JsonConvert.SerializeObject(result));
            OnSessionDataReceived(result==null, result);
        }
    }
}
