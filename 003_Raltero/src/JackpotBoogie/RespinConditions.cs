/*
 * Conditions looked up by their SPKCondition names, each answering isMet from the current spin or
 * respin state. Most compare the state strings from ISpinDataProvider with GameModeEnum names to
 * tell whether the next round enters, stays in or leaves respins. The others check the shared
 * RespinCurrentStepConfig free reel list or the current grid id.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences.Conditions;
using Zenject;

namespace JackpotBoogie
{
    [SPKCondition("NextRoundRespin")]
    public class IsNextRoundRespinsCondition : ICondition
    {
        private ISpinDataProvider spinData;

        [Inject]
        public void Init(ISpinDataProvider spinData)
        {
            this.spinData = spinData;
        }
        
        
        /// <summary>
        /// True whenever the next state is RESPIN, whatever the current state is.
        /// </summary>
        public bool isMet()
        {
            return GameModeEnum.RESPIN.ToString() == spinData.NextGameState;
        }
    }

    [SPKCondition("NextRoundExitRespins")]
    public class IsNextRoundExitFreespinsCondition : ICondition
    {
        private ISpinDataProvider spinData;

        [Inject]
        public void Init(ISpinDataProvider spinData)
        {
            this.spinData = spinData;
        }
        
        /// <summary>
        /// True only for the step from RESPIN to BASEGAME; any other current state gives false
        /// before the next state is read.
        /// </summary>
        public bool isMet()
        {
            if (spinData.GameState == GameModeEnum.RESPIN.ToString())
            {
                return GameModeEnum.BASEGAME.ToString() == spinData.NextGameState;
            }

            return false;
        }
    }

    [SPKCondition("IsFreeReel")]
    [SPKParameter("Reel index", typeof(int))]
    public class IsFreeReelCondition : ICondition
    {
        private int _reelIndex;
        private RespinCurrentStepConfig _respinCurrentStepConfig;

        /// <summary>
        /// reelIndex is the int Reel index parameter, and the config is the single instance bound
        /// by the installer.
        /// </summary>
        public IsFreeReelCondition(int reelIndex, RespinCurrentStepConfig respinCurrentStepConfig)
        {
            _reelIndex = reelIndex;
            _respinCurrentStepConfig = respinCurrentStepConfig;
        }

        public bool isMet()
        {
            // Reads the list at call time, so the result follows changes made after construction
            // and is false once Reset empties the list.
            return _respinCurrentStepConfig.freeReelIndexes.Contains(_reelIndex);
        }
    }

    [SPKCondition("IsNextRoundEnterRespin")]
    public class IsNextRoundEnterRespinCondition : ICondition
    {
        private ISpinDataProvider spinData;

        [Inject]
        public void Init(ISpinDataProvider spinData)
        {
            this.spinData = spinData;
        }

        /// <summary>
        /// True only for the step from BASEGAME into RESPIN.
        /// </summary>
        public bool isMet()
        {
            if (spinData.GameState == GameModeEnum.BASEGAME.ToString())
            {
                return GameModeEnum.RESPIN.ToString() == spinData.NextGameState;
            }

            return false;
        }
    }

    [SPKCondition("IsGridId", Description = "Returns TRUE if current grid id is found in parameters")]
    [SPKParameter("Grid ID", typeof(string))]
    public class IsGridIdCondition : ICondition
    {
        private ISpinDataProvider spinData;
        private string gridId;

        [Inject]
        public void Init(string gridId, ISpinDataProvider spinData)
        {
            this.spinData = spinData;
            this.gridId = gridId;
        }
        public bool isMet()
        {
            // Exact, case-sensitive string match against the Grid ID parameter.
            return spinData.CurrentReelGridId == gridId;
        }
    }
}
