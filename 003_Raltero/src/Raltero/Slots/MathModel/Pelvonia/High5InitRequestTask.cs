/*
 * Runs as a sequence task that fetches init data for the configured game id and parses it before
 * reporting completion.
 */
using System;
using Raltero.Modules.Games;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Parser;
using Zenject;

namespace Raltero.Slots.MathModel.Pelvonia
{
    [SPKTask("Hight5InitRequestTask")]
    public class High5InitRequestTask : AbstractTask
    {
        private IDisposable _disposable;
        private RemoteConfigVO _remoteConfigVO;
        private IGameInitService _gameInitService;
        private IInitParser _initParser;

        /// <summary>
        /// These injected dependencies must be set before Execute reads them.
        /// </summary>
        [Inject]
        public void Initialize(IGameInitService gameInitService, RemoteConfigVO remoteConfigVO, IInitParser initParser)
        {
            _gameInitService = gameInitService;
            _remoteConfigVO = remoteConfigVO;
            _initParser = initParser;
        }

        /// <summary>
        /// Complete is called inside the callback after parsing, so the task ends only once the
        /// models are populated. If parsing throws, Complete is not reached.
        /// </summary>
        public override void Execute()
        {
            _gameInitService.RequestInitData(
                _remoteConfigVO.GameId,
                data =>
                {
                    _initParser.ParseData(data);
                    Complete();
                });
        }
    }
}
