/*
 * Turns a serializable task sequence into a DOT graph and can colour progress from live runtime
 * task sets. GenerateSequenceGraph calls GenerateClusters, which walks the sequence's tasks and
 * adds one edge per task. Each edge runs from the task's parent, which is the sequence itself or
 * its after-task, to the task or nested sequence. GenerateClusters recurses into nested sequences,
 * so their clusters come before the enclosing one. Node names carry a suffix built from parameter
 * values, so the same task with different parameters becomes separate nodes. Executed tasks are
 * drawn green and running ones cyan, but only when both the running set and the executed list are
 * given.
 */
using System.Collections.Generic;
using System.Linq;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;

namespace Frame.Utils
{
    public class SequenceGraphGenerator
    {
        /// <summary>
        /// Returns the clusters of nested sequences in the order their tasks appear, with this
        /// sequence's own cluster added last.
        /// </summary>
        private static List<string> GenerateClusters(SerializableSequence sequence,
            HashSet<ITask> currentRunningTasks = null, List<ITask> executedTasks = null)
        {
            var graphClusterBuilder = new GraphClusterBuilder()
                .AddGraphProperty("color=lightgrey")
                .AddGraphProperty("style=filled");
            var clusters = new List<string>();
            var sonTasks = new Dictionary<string, SerializableTask>();
            var alreadyRan = new Dictionary<string, bool>();
            var isRunning = new Dictionary<string, bool>();
            // If either collection is null, no status lookups are made and every edge and node
            // uses the plain style.
            var hasExecutedAndRunningInfo = executedTasks != null && currentRunningTasks != null;

            foreach (var task in sequence.tasks)
            {
                var keyByParameters = GetParametersKey(task);

                // This key indexes alreadyRan and isRunning, and the node loop below rebuilds it
                // the same way from Id plus parameter suffix.
                var parentTaskId = task.Id + keyByParameters;

                if (hasExecutedAndRunningInfo)
                {
                    // Delegate tasks are matched by name and normal tasks by exact runtime type;
                    // see the helpers below.
                    if (task.IsAsyncDelegate())
                    {
                        alreadyRan[parentTaskId] =
                            HasSerializedDelegateTaskBeenExecuted(executedTasks, task);
                        isRunning[parentTaskId] =
                            IsSerlializedDelegateTaskRunning(currentRunningTasks, task);
                    }
                    else
                    {
                        alreadyRan[parentTaskId] =
                            HasSerializedNormalTaskBeenExecuted(executedTasks, task);
                        isRunning[parentTaskId] =
                            IsSerliazliedNormalTaskRunning(currentRunningTasks, task);
                    }
                }

                // The parent is the sequence id, or the after-task's id when the task has one.
                var parentTaskName = GetParentTaskName(sequence, task);

                var sonTaskName = GetSonTaskName(task);
                if (task.IsTaskSequence())
                    clusters.AddRange(
                        GenerateClusters(task.IdSequence, currentRunningTasks, executedTasks));

                if (task.HasAfterTask())
                {
                    var afterTask = sequence.GetAfterTaskOf(task);
                    var keyByParametersAfter = GetParametersKey(afterTask);
                    // When the after-task has parameters, the parent name takes its parameter
                    // suffix, so the edge reaches the node the after-task got as a son; e.g.
                    // after-task "Load" with parameter "1.5" gives parent "Load_1_5".
                    if (afterTask.HasParameters()) parentTaskName = afterTask.Id + keyByParametersAfter;
                }

                // E.g. task "Fetch" with parameters "v1.2" and "x" gives son "Fetch_v1_2x".
                if (task.HasParameters()) sonTaskName += keyByParameters;

                // Join condition and parent task with an edge
                if (task.Condition.HasCondition())
                {
                    var conditionParameters = "";
                    // Example: parameter names a and b with values 1 and 2 give ": \n\na=1\nb=2",
                    // written as literal backslash-n sequences that DOT shows as line breaks in
                    // the label.
                    if (task.Condition.HasParameters())
                        conditionParameters = ": " + task.Condition.GetParameterNames()
                            .Select((name, index) => new { name, index }).Aggregate("\\n",
                                (prev, y) =>
                                    $"{prev}\\n{y.name}={task.Condition.Parameters[y.index]}");
                    // Executed is checked before running. Both add a tick to the label and differ
                    // only in colour.
                    if (hasExecutedAndRunningInfo && alreadyRan[parentTaskId])
                        graphClusterBuilder.AddEdge(parentTaskName, sonTaskName,
                            $"label=\"{task.Condition.Id}{conditionParameters} ✔\"", "fontcolor=green",
                            "color=green", "penwidth=2");
                    else if (hasExecutedAndRunningInfo && isRunning[parentTaskId])
                        graphClusterBuilder.AddEdge(parentTaskName, sonTaskName,
                            $"label=\"{task.Condition.Id}{conditionParameters} ✔\"", "fontcolor=cyan",
                            "color=cyan", "penwidth=2");
                    else
                        graphClusterBuilder.AddEdge(parentTaskName, sonTaskName,
                            $"label=\"{task.Condition.Id}{conditionParameters}\"");
                }
                else
                {
                    // Without a condition there is no label, so executed and running edges share
                    // the same green style.
                    if (hasExecutedAndRunningInfo &&
                        (alreadyRan[parentTaskId] || isRunning[parentTaskId]))
                        graphClusterBuilder.AddEdge(parentTaskName, sonTaskName, "color=green",
                            "penwidth=2");
                    else
                        graphClusterBuilder.AddEdge(parentTaskName, sonTaskName);
                }

                // Only the first task that reaches a given son name is kept for node styling,
                // while later duplicates still add their edges.
                if (!sonTasks.ContainsKey(sonTaskName))
                    sonTasks.Add(sonTaskName, task);
            }

            // Define son task properties as nodes
            foreach (var sonTaskName in sonTasks.Keys)
            {
                var task = sonTasks[sonTaskName];
                var keyByParameters = GetParametersKey(task);
                // alreadyRan is filled only when both collections are non-null, so both are
                // required here.
                if (hasExecutedAndRunningInfo && alreadyRan[task.Id + keyByParameters])
                {
                    if (task.HasParameters())
                    {
                        var parameterLabels = GetTaskParameterLabels(task);
                        graphClusterBuilder.AddNodeProperties(sonTaskName, "shape=box", "style=filled",
                            "color=green", $"label=\"{task.Id}{parameterLabels}\"");
                    }
                    else
                    {
                        graphClusterBuilder.AddNodeProperties(sonTaskName, "shape=box", "style=filled",
                            "color=green");
                    }

                    continue;
                }

                if (hasExecutedAndRunningInfo
                    && isRunning[task.Id + keyByParameters])
                {
                    if (task.HasParameters())
                    {
                        var parameterLabels = GetTaskParameterLabels(task);
                        graphClusterBuilder.AddNodeProperties(sonTaskName, "shape=box", "style=filled",
                            "color=cyan", $"label=\"{task.Id}{parameterLabels}\"");
                    }
                    else
                    {
                        graphClusterBuilder.AddNodeProperties(sonTaskName, "shape=box", "style=filled",
                            "color=cyan");
                    }

                    continue;
                }

                // Reached only for tasks that are neither executed nor running, or when no status
                // info was given, so an abort label never replaces a status colour.
                if (task.HasTaskAbortDelegate())
                {
                    graphClusterBuilder.AddNodeProperties(sonTaskName, "shape=box",
                        $"label=\"{task.Id} \\nAborted by {task.AbortTaskId} \"");
                    continue;
                }

                // Tasks with parameters get a labelled node statement and then also the plain
                // shape statement below, and DOT merges the attributes of repeated node
                // statements.
                if (task.HasParameters())
                {
                    var parameterLabels = GetTaskParameterLabels(task);
                    graphClusterBuilder.AddNodeProperties(sonTaskName, "shape=box",
                        $"label=\"{task.Id}{parameterLabels}\"");
                }

                graphClusterBuilder.AddNodeProperties(sonTaskName, "shape=box");
            }

            clusters.Add(graphClusterBuilder.Build());
            return clusters;
        }

        /// <summary>
        /// Appends "\nname = value" per parameter in index order, pairing Parameters[i] with
        /// GetParameterNames()[i], so the names list must be at least as long as Parameters.
        /// </summary>
        private static string GetTaskParameterLabels(SerializableTask task)
        {
            var parameterLabels = "";
            for (var i = 0; i < task.Parameters.Count; i++)
            {
                var parameter = task.Parameters[i];
                parameterLabels += $"\\n{task.GetParameterNames()[i]} = " + parameter;
            }

            return parameterLabels;
        }

        /// <summary>
        /// Concatenates all parameter values without separators after a leading underscore, then
        /// replaces dots with underscores; no parameters gives "". Example: values 3 and 0.5 give
        /// "_30.5", which becomes "_30_5".
        /// </summary>
        private static string GetParametersKey(SerializableTask parentTask)
        {
            var keyByParameters = "";
            if (parentTask.HasParameters())
                keyByParameters = parentTask.Parameters.Aggregate("_",
                    (current, taskParameter) => current + taskParameter);
            keyByParameters = keyByParameters.Replace(".", "_");
            return keyByParameters;
        }

        /// <summary>
        /// A nested sequence is named by its sequence id, which is also the parent name of that
        /// sequence's own tasks without an after-task, so the two parts join.
        /// </summary>
        private static string GetSonTaskName(SerializableTask task)
        {
            if (!task.IsTaskSequence())
                return task.Id;
            return task.IdSequence.id;
        }

        private static string GetParentTaskName(SerializableSequence sequence,
            SerializableTask task)
        {
            if (!task.HasAfterTask())
                return sequence.id;

            return sequence.GetAfterTaskId(task);
        }

        /// <summary>
        /// True when any running task has exactly the serialized task's real type; sequence tasks
        /// never match.
        /// </summary>
        private static bool IsSerliazliedNormalTaskRunning(HashSet<ITask> currentRunningTasks,
            SerializableTask task)
        {
            return currentRunningTasks.Count(x =>
                !task.IsTaskSequence() && task.GetRealTaskType() == x.GetType()) > 0;
        }

        private static bool HasSerializedNormalTaskBeenExecuted(List<ITask> executedTasks,
            SerializableTask task)
        {
            return executedTasks.Count(x =>
                !task.IsTaskSequence() && task.GetRealTaskType() == x.GetType()) > 0;
        }

        /// <summary>
        /// True when any running AbstractTask subclass has a Name equal to the simple name of the
        /// serialized task's real type.
        /// </summary>
        private static bool IsSerlializedDelegateTaskRunning(HashSet<ITask> currentRunningTasks,
            SerializableTask task)
        {
            return currentRunningTasks.Count(x =>
                x.GetType().IsSubclassOf(typeof(AbstractTask))
                && task.GetRealTaskType().Name == ((AbstractTask)x).Name) > 0;
        }

        private static bool HasSerializedDelegateTaskBeenExecuted(List<ITask> executedTasks,
            SerializableTask task)
        {
            return executedTasks.Count(x =>
                x.GetType().IsSubclassOf(typeof(AbstractTask))
                && task.GetRealTaskType().Name == ((AbstractTask)x).Name) > 0;
        }

        /// <summary>
        /// "strict graph" is DOT's undirected graph type, which matches the "--" edges from the
        /// default builder, and it merges repeated edges between the same pair of nodes.
        /// </summary>
        public static GraphBuilder GenerateSequenceGraph(SerializableSequence Sequence,
            HashSet<ITask> currentRunningTasks = null,
            List<ITask> executedTasks = null)
        {
            var clusters = GenerateClusters(Sequence, currentRunningTasks, executedTasks);
            var graphBuilder = new GraphBuilder().SetType("strict graph").SetName(Sequence.id)
                .AddGraphProperty("nodesep=0.1").AddGraphProperty("splines=polyline");
            foreach (var cluster in clusters) graphBuilder.AddCluster(cluster);
            return graphBuilder;
        }
    }
}
