/*
 * A writer and reader pair: the executor records states and exits between them, and the model
 * exposes the last and previous state names.
 */
namespace Frame.Orchestration.StateMachine
{
    public interface IStateMachineBreadcrumbExecutor
    {
        void RecordLastState(IGameState lastState);
        void RecordStateExited(IGameState source, IGameState destination);
    }

    public interface IStateMachineBreadcrumbModel
    {
        string LastState { get; }
        string PreviousState { get; }
    }
}
