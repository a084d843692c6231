/*
 * A task group with a settable Id, where a task can be added after another task.
 */
namespace Frame.Orchestration
{
    public interface ISequence
    {
        string Id { get; set; }
        void AddTask(ITask task);
        void AddTask(ITask task, ITask after);
    }
}
