/*
 * Asks the game init service for data for the remote config's game id and feeds the returned
 * dictionary to the injected init parser. It completes the task only inside that callback, so the
 * sequence waits until the models are filled. No feature key or extra arguments are passed.
 */
using Raltero.Slots.Sequences;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Modules.Games;
using Raltero.Slots.Services.SpinService;

namespace Raltero.Slots.MathModel
{
    [SPKTask("MathModelInitRequest", Description = "DRAVELIA MATH MODEL: Will call the server to retreive the math model, populating the Reels Model")]
    public class MathModelInitRequestTask : AbstractTask
    {
        private IGameInitService _gameInitService;
        private RemoteConfigVO _remoteConfigVO;
        private IInitParser _initParser;

        public MathModelInitRequestTask(IGameInitService gameInitService, IInitParser initParser, RemoteConfigVO remoteConfigVO)
        {
            _gameInitService = gameInitService;
            _initParser = initParser;
            _remoteConfigVO = remoteConfigVO;
        }

        public override void Execute()
        {
            _gameInitService.RequestInitData(_remoteConfigVO.GameId, data =>
            {
                _initParser.ParseData(data);
                // Complete follows parsing so that later tasks read filled models.
                Complete();
            });
        }
    }
}
