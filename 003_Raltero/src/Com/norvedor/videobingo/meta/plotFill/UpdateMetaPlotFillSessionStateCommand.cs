/*
 * Requests the initial plot-fill session state from the network service and retains the command
 * while waiting. OnCallback logs a non-null result and passes it to OnSessionDataReceived, with a
 * null result flagged as an error.
 */
using Newtonsoft.Json;
using Zenject;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class UpdateMetaPlotFillSessionStateCommand : UpdateMetaGameSessionStateCommand
    {
        [Inject] private IVBNetworkService networkService;

        public override void Execute()
        {
            networkService.GetInitialState<MetaPlotFillSessionState>(OnCallback);

            VBLog.LeaveBreadcrumb("[UpdateMetaPlotFillSessionStateCommand]: Executed ");

            Retain();
        }

        void OnCallback(MetaPlotFillSessionState result)
        {
            if (result != null)
            {
                VBLog.LeaveBreadcrumb("UpdateMetaPlotFillSessionStateCommand : \n" + JsonConvert.SerializeObject(result));
            }

            OnSessionDataReceived(result == null, result);
        }
    }
}
