/*
 * Opens the mystery metagame. It triggers metagame initialization, requests the minigame data with
 * a fresh session state, and passes the response to the base OnMiniGameCallback, flagging failure
 * when the response is null.
 */
using System;
using Newtonsoft.Json;
using Zenject;

namespace com.norvedor.videobingo.meta.mystery
{
    public class ShowMetaMysteryCommand : ShowMetaGameCommand
    {
		[Inject]
        public InitMetaGameSignal initMetaGameSignal { get; set; }

        public override void Execute()
        {
            base.Execute();
            initMetaGameSignal.Dispatch();
            MetaMysteryMiniGameRoot objToSerialize = new MetaMysteryMiniGameRoot();
            objToSerialize.rootObject = new MetaMysterySessionState();

            // The TLC FTUE flag is set on the request only when it is active; otherwise the spin
            // params keep their default.
            if (playerModel.IsTLCFtueActive)
			{
				objToSerialize.rootObject.GetMiniGameSpinParams<MetaMysteryMiniGameSpinParams>().SetTlcFTUEActive(playerModel.IsTLCFtueActive);
			}

            GetMiniGameData<MetaMysteryMiniGameRoot, MetaMysterySpinResultVO, MetaMysteryMiniGameSpinParams>(objToSerialize, OnCallback);
        }

        protected void OnCallback(MetaMysterySpinResultVO result)
        {
            if (result != null)
            {
                VBLog.LeaveBreadcrumb("[ShowMetaMysteryCommand]: Response : " + JsonConvert.SerializeObject(result));
            }
            else
            {
                // A null response is logged as a handled exception but is still forwarded, with
                // the failure flag set.
                VBLog.LogHandledException(new Exception("[ShowMetaMysteryCommand] : MiniGameMove Failed!!!"));
            }
			OnMiniGameCallback(result, result == null);
        }
    }
}
