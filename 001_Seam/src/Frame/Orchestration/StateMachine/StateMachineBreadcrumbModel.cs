/*
 * Tracks the state most recently recorded and a stack of states left behind, so that a transition
 * back to the state on top of the stack is treated as going back.
 */
using System.Collections.Generic;

namespace Frame.Orchestration.StateMachine
{
    public class StateMachineBreadcrumbModel : IStateMachineBreadcrumbModel, IStateMachineBreadcrumbExecutor
    {
        /// <summary>
        /// Read only after RecordLastState; before that the field is null and this throws.
        /// </summary>
        public string LastState { get { return _lastState.Name; } }
        public string PreviousState
        {
            get
            {
                if (_previousStates.Count <= 0) return null;
                
                return _previousStates.Peek().Name;
            }
        }

        public void RecordLastState(IGameState lastState)
        {
            _lastState = lastState;
        }
        
        /// <summary>
        /// Example: A to B pushes A, B to C pushes B, then C to B matches the top and pops it, so
        /// PreviousState becomes A again.
        /// </summary>
        public void RecordStateExited(IGameState source, IGameState destination)
        {
            if (_previousStates.Count > 0 && destination == _previousStates.Peek())
            {
                _previousStates.Pop();
            }
            else
            {
                _previousStates.Push(source);
            }
        }
        
        private IGameState _lastState;
        private Stack<IGameState> _previousStates = new Stack<IGameState>();
    }
}
