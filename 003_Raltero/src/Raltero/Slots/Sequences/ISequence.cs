/*
 * A named list of tasks, each appended or placed after an existing task.
 */
namespace Raltero.Slots.Sequences {
    public interface ISequence
    {
        string Id { get; set; }
        void AddTask( ITask task );
        void AddTask( ITask task, ITask after );
    }
}
