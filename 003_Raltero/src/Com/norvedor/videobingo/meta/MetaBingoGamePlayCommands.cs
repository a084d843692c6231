/*
 * Meta bingo versions of the generic meta game save, show and session-state commands. Save and
 * show wrap the network session state in a MetaBingoMiniGameRoot and hand it to base helpers typed
 * with the meta bingo result and spin parameters. Each typed callback turns a null result into the
 * base class's failure flag. The session command fetches the initial state itself instead of
 * calling the base Execute.
 */
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta
{
    public class SaveMetaBingoDataCommand : MetaGameSaveProgressCommand
    {
        [Inject] private IVBNetworkService networkService;

        public override void Execute()
        {
            base.Execute();

            var rootData = new MetaBingoMiniGameRoot();
            // The 'as' cast leaves rootObject null if the session state is of another type.
            rootData.rootObject = networkService.GetSessionState() as VBMesmoSessionState;
            SendSaveData<MetaBingoMiniGameRoot, VBMetaBingoSpinResultVO, VBMiniGameSpinParams>(
                rootData,
                OnSaveCallback);
            
            // Serialized after the send call, so the breadcrumb records the root as it was passed
            // to SendSaveData.
            VBLog.LeaveBreadcrumb("[SaveMetaBingoDataCommand]: " + JsonConvert.SerializeObject(rootData));
        }

        protected void OnSaveCallback(VBMetaBingoSpinResultVO result)
        {
            // The conditional only upcasts: a null result stays null and sets the failure flag to
            // true.
            IMetaSpinResultVO spinResult = result == null ? null : result;
            OnCallback(spinResult, result == null);
        }
    }

    public class ShowMetaBingoCommand : ShowMetaGameCommand
    {
        [Inject] private IVBNetworkService networkService;

        public override void Execute()
        {
            base.Execute();

            var rootData = new MetaBingoMiniGameRoot();
            rootData.rootObject = networkService.GetSessionState() as VBMesmoSessionState;
            GetMiniGameData<MetaBingoMiniGameRoot, VBMetaBingoSpinResultVO, VBMiniGameSpinParams>(
                rootData,
                OnCallback);
        }

        protected void OnCallback(VBMetaBingoSpinResultVO result)
        {
            OnMiniGameCallback(result, result == null);
        }
    }

    public class UpdateMetaBingoSessionStateCommand : UpdateMetaGameSessionStateCommand
    {
        public override void Execute()
        {
            // Retain is called before the asynchronous request, whose callback reports through
            // OnSessionDataReceived.
            Retain();
            
            avc.GetInitialState<VBMesmoSessionState>(OnCallback);
        }

        private void OnCallback(VBMesmoSessionState result)
        {
            OnSessionDataReceived(result == null, result);
        }
    }

}
