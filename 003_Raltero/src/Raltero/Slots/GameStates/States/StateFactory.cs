/*
 * Creates game states, either as a bare SequenceStateWithoutEnum from a name or as a full state
 * from a SerializableGameState. The full path first rejects configurations that have no outgoing
 * transition or that have transitions without conditions. It then fills the state's entry and exit
 * sequences through SerializableSequenceStateConfigInjector when those configurations are present.
 * Last, it calls SetEventForOnEntryCompleteSequence on the state.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.GameStates.States
{
    public class StateFactory
    {
        private IInstantiator instantiator;
        private TaskFactory factory;

        public StateFactory(IInstantiator instantiator, TaskFactory factory )
        {
            this.instantiator   = instantiator;
            this.factory        = factory;
        }
        
        public SequenceStateWithoutEnum Create(string name)
        {
            return new SequenceStateWithoutEnum {
                Name                = name
            };
        }

        public SequenceStateWithoutEnum Create(SerializableGameState gameStateConfigVo )
        {
            SequenceStateWithoutEnum state = Create( gameStateConfigVo.Name );
            // Both checks throw before any sequence is filled, so a rejected configuration leaves
            // no half-built sequences.
            if(!gameStateConfigVo.HasTransitions())
            {
                throw new System.Exception("The state "+gameStateConfigVo.Name+" does not have any transition out.");
            }
            if(!gameStateConfigVo.AllTransitionsHaveConditions())
            {
                throw new System.Exception("The state " + gameStateConfigVo.Name + " have some transitions without conditions, if a state has more than one transition all of them need conditions");
            }

            if(gameStateConfigVo.onEntrySequence != null)
            {
                // On Entry Sequence
                SerializableSequenceStateConfigInjector injector = new SerializableSequenceStateConfigInjector(state.OnEntrySequence, gameStateConfigVo.onEntrySequence, instantiator, factory);
                injector.InjectSequenceConfigOnSequence();
            }

            if(gameStateConfigVo.onExitSequence != null)
            {
            // On Exit Sequence
                SerializableSequenceStateConfigInjector exitSequInjector = new SerializableSequenceStateConfigInjector(state.OnExitSequence, gameStateConfigVo.onExitSequence, instantiator, factory );
                exitSequInjector.InjectSequenceConfigOnSequence();
            }

            // Runs after both sequences are filled, whether or not either configuration was
            // present.
            state.SetEventForOnEntryCompleteSequence(state);

            return state;
        }
    }
}
