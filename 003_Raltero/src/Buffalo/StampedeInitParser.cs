/*
 * Reads presentationData.stampede.minimumWin from the init payload and stores it as the stampede
 * executor's StampedeThreshold. A missing key throws KeyNotFoundException, and the value must be
 * boxed as a long or the unboxing cast throws.
 */
using System.Collections.Generic;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Parser;
using Zenject;

namespace Buffalo {
    public class StampedeInitParser : IInitParserPostprocessor {
        private IBuffaloStampedeExecutor _stampedePresenter;

        [Inject]
        public void Init(IBuffaloStampedeExecutor stampedePresenter) {
            _stampedePresenter = stampedePresenter;
        }

        public void Parse(Dictionary<string, object> data) {
            var presentationData = (Dictionary<string, object>) data["presentationData"];
            var stampedeData = (Dictionary<string, object>) presentationData["stampede"];

            long minimumWin = (long) stampedeData["minimumWin"];

            // The long is narrowed to int with an unchecked cast, so a value above int.MaxValue
            // wraps instead of failing.
            _stampedePresenter.StampedeThreshold = (int) minimumWin;
        }
    }
}
