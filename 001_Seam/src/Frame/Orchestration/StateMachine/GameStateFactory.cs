/*
 * Builds GameStateSequence states, either bare from a name and flag or from a serialized state
 * config. The config path validates the transitions first, then fills the state's entry and exit
 * sequences through SerializableSequenceStateConfigInjector, using the container's instantiator
 * and the task factory. Every state receives the same injected trigger model.
 */
using System;
using Frame.Orchestration.Serializable;
using UnityEngine;
using Zenject;

namespace Frame.Orchestration.StateMachine
{
    public class GameStateFactory
    {
        private readonly IInstantiator _instantiator;
        private readonly TaskFactory _factory;
        private readonly StateMachineTriggerModel _triggerModel;
        
        public GameStateFactory(
            IInstantiator instantiator,
            TaskFactory factory,
            StateMachineTriggerModel triggerModel)
        {
            _instantiator = instantiator;
            _factory = factory;
            _triggerModel = triggerModel;
        }

        /// <summary>
        /// Every state shares the injected StateMachineTriggerModel, which is where a state waiting
        /// for a trigger is held.
        /// </summary>
        public GameStateSequence Create(string name, bool transitionOnSequenceCompleted)
        {
            return new GameStateSequence()
            {
                Name = name,
                TransitionOnSequenceCompleted = transitionOnSequenceCompleted,
                TriggerModel = _triggerModel
            };            
        }

        public GameStateSequence Create(SerializableGameState gameStateConfigVo)
        {
            GameStateSequence state = Create(gameStateConfigVo.Name, gameStateConfigVo.TransitionOnSequenceCompleted);

            // These checks run before any sequence is injected, so an invalid config throws before
            // any tasks are created for it.
            if (!gameStateConfigVo.HasTransitions())
            {
                throw new Exception("Frame: the state " + gameStateConfigVo.Name + " does not have any transition out.");
            }

            if (!gameStateConfigVo.AllTransitionsHaveConditions())
            {
                throw new Exception("Frame: the state " + gameStateConfigVo.Name + " have some transitions without conditions, if a state has more than one transition all of them need conditions");
            }

            // Entry and exit sequences are optional; a null one leaves that sequence of the state
            // as it was created.
            if (gameStateConfigVo.onEntrySequence != null)
            {
                new SerializableSequenceStateConfigInjector(state.OnEntrySequence, gameStateConfigVo.onEntrySequence, _instantiator, _factory).InjectSequenceConfigOnSequence();
            }

            if (gameStateConfigVo.onExitSequence != null)
            {
                new SerializableSequenceStateConfigInjector(state.OnExitSequence, gameStateConfigVo.onExitSequence, _instantiator, _factory).InjectSequenceConfigOnSequence();
            }
            
            return state;
        }
    }
}
