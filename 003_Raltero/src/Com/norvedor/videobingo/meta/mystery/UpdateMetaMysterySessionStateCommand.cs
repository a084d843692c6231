/*
 * Requests the initial mystery session state and hands it to OnSessionDataReceived, with a null
 * result marking failure; Retain keeps the command alive until the callback.
 */
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.mystery
{
    public class UpdateMetaMysterySessionStateCommand : UpdateMetaGameSessionStateCommand
    {
        public override void Execute()
        {
            avc.GetInitialState<MetaMysterySessionState>(OnCallback);
            VBLog.LeaveBreadcrumb("[UpdateMetaMysterySessionStateCommand] Executed");
            Retain();
        }
        
        private void OnCallback(MetaMysterySessionState result)
        {
            VBLog.LeaveBreadcrumb("[UpdateMetaMysterySessionStateCommand]]: Response : " + JsonConvert.SerializeObject(result));
            OnSessionDataReceived(result == null, result);
        }
    }
}
