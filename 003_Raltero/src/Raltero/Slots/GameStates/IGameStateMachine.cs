/*
 * Defines the game mode enum and a read-only view of a state machine. The view gives its current
 * state name, its executed and running tasks, and its sequence states as IGameStateWithoutEnum.
 */
namespace Raltero.Slots.GameStates {
    using System.Collections.Generic;
    using Raltero.Slots.GameStates.States;
    using Raltero.Slots.Sequences;

    public enum GameModeEnum {
        FREESPINS,
        BASEGAME,
        RESPINS,
    }

    public interface IGameStateMachine {
        /// <summary>
        /// Executed tasks come back as an ordered List, while running tasks are a HashSet, so
        /// running tasks carry no order and no duplicates.
        /// </summary>
        List<ITask> GetExecutedTasks();
        
        HashSet<ITask> GetCurrentRunningTasks();

        string GetCurrentState();

        List<IGameStateWithoutEnum> GetSequenceStates();
    }
}
