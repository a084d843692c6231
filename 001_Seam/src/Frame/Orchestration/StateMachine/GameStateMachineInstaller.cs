/*
 * Builds the GameStateMachine for the container from a serialized description, in two passes over
 * the states. InstantiateStates walks the state tree depth first. It creates each state through
 * GameStateFactory, creates the machine with the first top-level state as the initial state, and
 * marks nested states as substates of their parent. InstantiateTransitions then adds each state's
 * transitions, looking targets up by name among all created states and building guard conditions
 * from serialized ids, parameters and sub-conditions.
 */
using System.Linq;
using Frame.Orchestration.Serializable;
using Zenject;
using System.Collections.Generic;

namespace Frame.Orchestration.StateMachine
{
    public class GameStateMachineInstaller : Installer
    {
        private SerializableStateMachine _serializableStateMachine;
        private InjectContext _context;
        private GameStateFactory _gameStateFactory;        
        private GameStateMachine _stateMachine;        
        private Dictionary<IGameState, SerializableGameState> _states;

        public GameStateMachineInstaller(SerializableStateMachine serializableStateMachine)
        {
            _serializableStateMachine = serializableStateMachine;
        }
        
        public override void InstallBindings()
        {            
            Container.BindInterfacesAndSelfTo<TaskFactory>().AsSingle();  
            Container.BindInterfacesAndSelfTo<StateMachineTriggerModel>().AsSingle();
            Container.BindInterfacesAndSelfTo<StateMachineBreadcrumbModel>().AsSingle();
            
            // The machine comes from Instantiate rather than from a constructor binding, because
            // its initial state exists only after the states are built.
            Container.BindInterfacesAndSelfTo<GameStateMachine>().FromMethod<GameStateMachine>(Instantiate);
        }
        
        public GameStateMachine Instantiate(InjectContext context)
        {
            // Per-call fields are reset here, so each build starts with no machine and an empty
            // state map.
            _context = context;
            _gameStateFactory = _context.Container.Instantiate<GameStateFactory>();
            _stateMachine = null;
            _states = new Dictionary<IGameState, SerializableGameState>();
            
            InstantiateStates(_serializableStateMachine);
            InstantiateTransitions();
                        
            return _stateMachine;
        }

        private void InstantiateStates(SerializableStateMachine serializableStateMachine, IGameState parentState = null)
        {
            foreach (SerializableGameState state in serializableStateMachine.States)
            {
                GameStateSequence gameState = _gameStateFactory.Create(state);
                _states.Add(gameState, state);            
                
                // Only the first state of the outer list reaches this point with no machine yet,
                // so it becomes the initial state; later and nested states reuse that machine.
                if (_stateMachine == null)
                {
                    _stateMachine = _context.Container.Instantiate<GameStateMachine>(new object[] {gameState, serializableStateMachine});
                }

                if (parentState != null)
                {
                    // Top-level states are not configured in this pass; InstantiateTransitions
                    // configures every state.
                    _stateMachine.Configure(gameState).SubstateOf(parentState);
                }

                if (state.innerStateMachine != null)
                {
                    InstantiateStates(state.innerStateMachine, gameState);
                }
            }
        }

        private void InstantiateTransitions()
        {
            foreach (IGameState state in _states.Keys)
            {
                SerializableGameState serializedState = _states[state];
                Stateless.StateMachine<IGameState, IGameState>.StateConfiguration stateConfiguration = _stateMachine.Configure(state);

                foreach (SerializableStateTransition transition in serializedState.Transitions)
                {
                    // Matches by Name and takes the first state found; with no match, targetState
                    // is null.
                    IGameState targetState = _states.Keys.ToList().Find(x => x.Name == transition.TargetStateName);
                    
                    if (transition.Condition.HasCondition())
                    {
                        ICondition condition = InstantiateCondition(transition.Condition);
                        // The source state itself is the trigger, and isMet guards which
                        // transition firing it may take.
                        stateConfiguration.PermitIf(state, targetState, condition.isMet);
                    }
                    else
                    {
                        stateConfiguration.Permit(state, targetState);
                    }
                }
            }
        }

        private ICondition InstantiateCondition(SerializableCondition transitionCondition)
        {
            var conditionType = SerializableConditionsCache.GetConditionType(transitionCondition.Id, transitionCondition.Group);

            ICondition condition;
            
            // Parameters are checked before composition, so a condition that has both is built
            // from its parameters and its sub-conditions are ignored.
            if (transitionCondition.HasParameters())
            {
                condition = (ICondition) _context.Container.Instantiate(conditionType, transitionCondition.Parameters.ToArray());
            }
            else if (transitionCondition.IsComposed())
            {
                condition = InstantiateComposedCondition(transitionCondition);
            }
            else
            {
                condition = (ICondition) _context.Container.Instantiate(conditionType);
            }
                
            return condition;
        }

        private ICondition InstantiateComposedCondition(SerializableCondition serialisedCondition)
        {            
            // Sub-conditions are built recursively, so composed conditions may nest.
            List<ICondition> conditions = new List<ICondition>(serialisedCondition.SubConditions.Count);
            foreach (SerializableCondition subCondition in serialisedCondition.SubConditions)
            {
                conditions.Add(InstantiateCondition(subCondition));
            }
            
            object[] parameters = new object[1];
            // And/Or types receive all sub-conditions as one array argument. Any other composed
            // type receives only the first, so it needs at least one, or conditions[0] throws.
            if (serialisedCondition.IsComposedAndOr())
            {
                parameters[0] = conditions.ToArray();
            }
            else
            {
                parameters[0] = conditions[0];
            }
            
            return (ICondition) _context.Container.Instantiate(serialisedCondition.GetRealType(), parameters);
        }
    }
}
