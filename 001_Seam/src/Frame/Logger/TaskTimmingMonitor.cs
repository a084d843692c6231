/*
 * Collects the last run time of registered tasks and sequences and prints it as CSV. Registering
 * stores a display name and subscribes to Completed. Each completion records the task's
 * LastExecutionMiliseconds, and on its first completion the task is appended to the report order.
 * Reset drops recorded times but keeps registrations, while Clear also unsubscribes and forgets
 * the names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Frame.Orchestration;

namespace Frame.Logger
{
  public class TaskTimmingMonitor
  {
    private Dictionary<ITask, int> _lastExecutionMs;
    private Dictionary<ITask, string> _taskNames;

    private List<ITask> _executedTask;

    private List<TimedAbstractTask> _registeredTask;
    private List<TaskSequence> _registeredSequence;

    public TaskTimmingMonitor()
    {
      _taskNames = new Dictionary<ITask, string>();
      _registeredTask = new List<TimedAbstractTask>();
      _registeredSequence = new List<TaskSequence>();
      Reset();
    }

    public void RegisterTask(string name, TaskSequence sequence)
    {
      // Dictionary.Add throws ArgumentException if the same task or sequence is registered twice;
      // sequences get an "(S) " prefix in the report.
      _taskNames.Add(sequence, $"(S) {name}");
      _registeredSequence.Add(sequence);
      sequence.Completed += RecordSequenceExecutionTime;
    }

    public void RegisterTask(string name, TimedAbstractTask task)
    {
      _taskNames.Add(task, $"{name}");
      _registeredTask.Add(task);
      task.Completed += RecordExecutionTime;
    }

    public void Reset()
    {
      _lastExecutionMs = new Dictionary<ITask, int>();
      _executedTask = new List<ITask>();
    }

    public void Clear()
    {
      Reset();
      foreach (TaskSequence sequence in _registeredSequence)
      {
        sequence.Completed -= RecordSequenceExecutionTime;
      }
      _registeredSequence.Clear();

      foreach (TimedAbstractTask task in _registeredTask)
      {
        task.Completed -= RecordExecutionTime;
      }
      _registeredTask.Clear();

      _taskNames.Clear();
    }

    /// <summary>
    /// Writes the title line if one is given, then "Task,Ms", then one line per executed task in
    /// order of first completion, such as "Load,120".
    /// </summary>
    public string GenerateRapport(string title = "")
    {
      StringBuilder builder = new StringBuilder();
      if (title != "")
      {
        builder.Append($"{title}\n");
      }
      builder.Append("Task,Ms\n");
      foreach (ITask task in _executedTask)
      {
        builder.Append(_taskNames[task]);
        builder.Append(",");
        builder.Append(_lastExecutionMs[task]);
        builder.Append("\n");
      }
      
      return builder.ToString();
    }

    private void RecordExecutionTime(ITask task)
    {
      // The cast holds because this handler is subscribed only to TimedAbstractTask instances.
      TimedAbstractTask t = (TimedAbstractTask)task;
      RecordTaskData(task, t.LastExecutionMiliseconds);
    }

    private void RecordSequenceExecutionTime(ITask sequence)
    {
      TaskSequence t = (TaskSequence) sequence;
      RecordTaskData(sequence, t.LastExecutionMiliseconds);
    }

    private void RecordTaskData(ITask task, int executionMs)
    {
      // A rerun overwrites the stored time but keeps the task's original position in the report.
      if (_lastExecutionMs.ContainsKey(task))
      {
        _lastExecutionMs[task] = executionMs;
      }
      else
      {
        _lastExecutionMs.Add(task, executionMs);
      }

      if (!_executedTask.Contains(task))
      {
        _executedTask.Add(task);
      }
    }
  }
}
