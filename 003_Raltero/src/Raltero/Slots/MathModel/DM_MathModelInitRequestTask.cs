/*
 * Requests init data for the remote config's game id, passing this task's GameFeatureKey and two
 * empty strings. It hands the returned dictionary to the init parser and completes only inside
 * that callback, so the sequence waits for the reply and the parsed models.
 */
using Raltero.Slots.Sequences;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Modules.Games;
using Raltero.Slots.Services.SpinService;

namespace Raltero.Slots.MathModel
{
    [SPKTask("DM_MathModelInitRequest", Description = "DRAVELIA MATH MODEL: Will call the server to retreive the math model, populating the Reels Model")]
    [SPKParameter("GameFeatureKey", typeof(string))]
    public class DM_MathModelInitRequestTask : AbstractTask
    {
        public string GameFeatureKey { get; private set; }

        private IGameInitService _gameInitService;
        private RemoteConfigVO _remoteConfigVO;
        private IInitParser _initParser;


        public DM_MathModelInitRequestTask(IGameInitService gameInitService, IInitParser initParser, RemoteConfigVO remoteConfigVO, string gameFeatureKey)
        {
            _gameInitService = gameInitService;
            _initParser = initParser;
            _remoteConfigVO = remoteConfigVO;
            GameFeatureKey = gameFeatureKey;
        }

        public override void Execute()
        {
            _gameInitService.RequestInitData(_remoteConfigVO.GameId, data =>
            {
                _initParser.ParseData(data);
                // Complete runs after parsing, so later tasks see populated models. If the
                // callback is never invoked, the task never completes.
                Complete();
            }, GameFeatureKey, string.Empty, string.Empty);
        }


	}
}
