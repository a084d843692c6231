/*
 * Fetches the dice board's session state from the network service and passes it to
 * OnSessionDataReceived, with the failure flag set when the result is null.
 */
using com.norvedor.videobingo;
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class UpdateMetaDiceBoardSessionStateCommand: UpdateMetaGameSessionStateCommand
    {
        [Inject]
        private IVBNetworkService networkService;
        
        public override void Execute()
        {
            networkService.GetInitialState<MetaDiceBoardSessionState>(OnCallback);
            VBLog.LeaveBreadcrumb ("[UpdateMetaDiceBoardSessionStateCommand] : Executed ");
            // Retained so the command outlives Execute until the callback arrives.
            Retain();
        }

        void OnCallback(MetaDiceBoardSessionState result)
        {
            if(result!=null)
                VBLog.LeaveBreadcrumb("[UpdateMetaDiceBoardSessionStateCommand] : Result : "+ JsonConvert.SerializeObject(result));
            
            OnSessionDataReceived(result==null, result);
        }
    }
}
