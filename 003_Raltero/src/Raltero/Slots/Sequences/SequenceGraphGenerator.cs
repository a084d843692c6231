/*
 * Produces Graphviz DOT graphs of a serialized task sequence, optionally marked with live
 * execution state. GenerateSequenceGraph calls GenerateClusters, which walks the sequence's tasks
 * and recurses into nested sequences. For each task it adds an edge from the task's parent (the
 * sequence, or the task it runs after) to the task's own node, then styles each node. When both
 * the running set and the executed list are given, executed tasks and edges are drawn green and
 * running ones cyan; otherwise only the plain structure is drawn. Node names append parameter
 * values to the task id, so one task used with different parameters gives separate nodes.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Sequences
{
    public class SequenceGraphGenerator
    {
        /// <summary>
        /// Returns a list of cluster bodies, with those of nested sequences first in visit order
        /// and this sequence's own cluster last.
        /// </summary>
        private static List<string> GenerateClusters(SerializableSequence sequence, HashSet<ITask> currentRunningTasks = null, List<ITask> executedTasks = null)
        {
            // Cluster-wide DOT attributes give each sequence's box a grey filled background.
            GraphClusterBuilder clusterBuilder =
                new GraphClusterBuilder()
                .AddGraphProperty("color=lightgrey")
                .AddGraphProperty("style=filled");

            List<string> clusters = new List<string>();
            // Maps each node name to the first task that produced it; later tasks with the same
            // name add edges but no node styling.
            Dictionary<string, SerializableTask> tasks = new Dictionary<string, SerializableTask>();

            // Execution state is used only when both collections are non-null. With only one
            // given, the graph is drawn plain and the maps below stay empty.
            var isExecutionGraph = executedTasks != null && currentRunningTasks != null;

            Dictionary<string, bool> executedTasksMap = new Dictionary<string, bool>();
            Dictionary<string, bool> runningTasksMap = new Dictionary<string, bool>();

            foreach (var task in sequence.tasks)
            {
                var parameters = GetParametersKey(task);
                // For example, Id "SetKeypadMode" with the single parameter "Idle" gives
                // "SetKeypadMode_Idle". The node loop rebuilds the same key to read these maps.
                string taskUniqueId = task.Id + parameters;

                if (isExecutionGraph)
                {
                    // Delegate-backed tasks are matched by the Name set from their delegate type;
                    // other tasks are matched by their runtime task type.
                    if (task.IsAsyncDelegate())
                    {
                        executedTasksMap[taskUniqueId] = HasSerializedDelegateTaskBeenExecuted(executedTasks, task);
                        runningTasksMap[taskUniqueId] = IsSerlializedDelegateTaskRunning(currentRunningTasks, task);
                    }
                    else
                    {
                        executedTasksMap[taskUniqueId] = HasSerializedNormalTaskBeenExecuted(executedTasks, task);
                        runningTasksMap[taskUniqueId] = IsSerliazliedNormalTaskRunning(currentRunningTasks, task);
                    }
                }

                string parentTaskName = GetParentTaskName(sequence, task);
                string sonTaskName = GetSonTaskName(task);

                if (task.IsTaskSequence())
                {
                    // A nested sequence gets its own clusters, built with the same execution
                    // state, and still gets an edge here from this sequence to the nested
                    // sequence's id.
                    clusters.AddRange(GenerateClusters(task.IdSequence, currentRunningTasks, executedTasks));
                }

                if (task.HasAfterTask())
                {
                    // If the predecessor has parameters, its node name carries its parameter key,
                    // so the edge must use the same suffix to reach that node.
                    SerializableTask afterTask = sequence.GetAfterTaskOf(task);
                    var afterParameters = GetParametersKey(afterTask);

                    if (afterTask.HasParameters())
                        parentTaskName = afterTask.Id + afterParameters;
                }

                if (task.HasParameters())
                    sonTaskName += parameters;

                if (task.Condition.HasCondition())
                {
                    string conditionParameters = "";

                    // The seed and each entry both begin with the DOT line-break escape
                    // backslash-n. A single parameter count=3 therefore gives ": " followed by two
                    // line breaks and then count=3.
                    if (task.Condition.HasParameters())
                        conditionParameters = ": " + task.Condition.GetParameterNames().Select((name, index) => new { name, index }).
                            Aggregate("\\n", (prev, y) => prev + "\\n" + y.name + "=" + task.Condition.Parameters[y.index].ToString());
                    
                    // Executed takes priority over running. Both add a check mark to the condition
                    // label, green for executed and cyan for running.
                    if(isExecutionGraph && executedTasksMap[taskUniqueId])
                    {
                        clusterBuilder.AddEdge(parentTaskName, sonTaskName, "label=\"" + task.Condition.Id + conditionParameters + " ✔\"", "fontcolor=green", "color=green", "penwidth=2");
                    }
                    else if (isExecutionGraph && runningTasksMap[taskUniqueId])
                    {
                        clusterBuilder.AddEdge(parentTaskName, sonTaskName, "label=\"" + task.Condition.Id + conditionParameters + " ✔\"", "fontcolor=cyan", "color=cyan", "penwidth=2");
                    }
                    else
                    {
                        clusterBuilder.AddEdge(parentTaskName, sonTaskName, "label=\"" + task.Condition.Id + conditionParameters + "\"");
                    }
                }
                else
                {
                    // Edges without a condition have no cyan state; executed and running edges are
                    // both drawn green.
                    if(isExecutionGraph && (executedTasksMap[taskUniqueId] || runningTasksMap[taskUniqueId]))
                    {
                        clusterBuilder.AddEdge(parentTaskName, sonTaskName, "color=green", "penwidth=2");
                    }
                    else
                        clusterBuilder.AddEdge(parentTaskName, sonTaskName);
                }

                if (!tasks.ContainsKey(sonTaskName))
                    tasks.Add(sonTaskName, task);
            }

            foreach (string taskId in tasks.Keys)
            {
                var task = tasks[taskId];
                var parameters = GetParametersKey(task);


                // Precedence is executed, then running, then the abort note, then plain, and only
                // the first matching branch applies. The lookup key is rebuilt from task.Id, not
                // from taskId, which for a nested sequence is the sequence id.
                if (isExecutionGraph && executedTasksMap[task.Id + parameters])
                {
                    if (task.HasParameters())
                    {
                        string parameterLabel = GetTaskParameterLabels(task);
                        clusterBuilder.AddNodeProperties(taskId, "shape=box", "style=filled", "color=green", "label=\"" + task.Id + parameterLabel + "\"");
                    }
                    else
                        clusterBuilder.AddNodeProperties(taskId, "shape=box", "style=filled", "color=green");
                }
                else if (isExecutionGraph && runningTasksMap[task.Id + parameters])
                {
                    if (task.HasParameters())
                    {
                        string parameterLabel = GetTaskParameterLabels(task);
                        clusterBuilder.AddNodeProperties(taskId, "shape=box", "style=filled", "color=cyan", "label=\"" + task.Id + parameterLabel + "\"");
                    }
                    else
                        clusterBuilder.AddNodeProperties(taskId, "shape=box", "style=filled", "color=cyan");
                }
                else if (task.HasTaskAbortDelegate())
                {
                    // Tasks with an abort delegate are labelled with the id of the aborting task;
                    // this label leaves out parameters.
                    clusterBuilder.AddNodeProperties(taskId, "shape=box", "label=\"" + task.Id + " \\nAborted by " + task.AbortTaskId + " \"");
                }
                else
                {
                    if (task.HasParameters())
                    {
                        clusterBuilder.AddNodeProperties(taskId, "shape=box", "label=\"" + task.Id + GetTaskParameterLabels(task) + "\"");
                    }
                    clusterBuilder.AddNodeProperties(taskId, "shape=box");
                }
            }

            clusters.Add(clusterBuilder.Build());
            return clusters;
        }

        private static string GetTaskParameterLabels(SerializableTask task)
        {
            string labels = "";
            // Expects GetParameterNames to return at least Parameters.Count names. Each parameter
            // adds a line such as backslash-n followed by "count = 3".
            for (int i = 0; i < task.Parameters.Count; i++)
            {
                var parameter = task.Parameters[i];
                labels += "\\n" + task.GetParameterNames()[i] + " = " + parameter;
            }

            return labels;
        }

        private static string GetParametersKey(SerializableTask parentTask)
        {
            string parameters = "";
            if (parentTask.HasParameters())
            {
                // Values are joined with no separator after a leading underscore: ["A", "B"] gives
                // "_AB", and after the Replace "0.5" gives "_0_5". No parameters gives an empty
                // key.
                parameters = parentTask.Parameters.Aggregate("_", (current, taskParameter) => current + taskParameter);
            }

            parameters = parameters.Replace(".", "_");
            return parameters;
        }

        private static string GetSonTaskName(SerializableTask task)
        {
            // A nested sequence's node is named by its id. Its own first tasks use that same name
            // as their parent, which joins the two clusters.
            if (!task.IsTaskSequence())
                return task.Id;
            else
                return task.IdSequence.id;
        }

        private static string GetParentTaskName(SerializableSequence sequence, SerializableTask task)
        {
            // Tasks with no predecessor hang off the node named by the sequence id.
            if (!task.HasAfterTask())
                return sequence.id;

            return sequence.GetAfterTaskId(task);
        }

        private static bool IsSerliazliedNormalTaskRunning(HashSet<ITask> currentRunningTasks, SerializableTask task)
        {
            // SetKeypadMode tasks are told apart by mode: a running SetKeypadModeTask matches only
            // if its Mode equals the first serialized parameter read as a string.
            if (task.Id == "SetKeypadMode")
            {
                return currentRunningTasks.Count(x =>
                {
                    if (x.GetType() == typeof(SetKeypadModeTask))
                    {
                        var xMode = ((SetKeypadModeTask)x).Mode;
                        var taskMode = (string)task.Parameters[0];

                        return !task.IsTaskSequence() && task.GetRealTaskType() == x.GetType() && xMode == taskMode;
                    }

                    return false;
                }) > 0;
            }

            // Other tasks match by exact runtime type, so subclasses do not count, and a task that
            // is itself a sequence never matches.
            return currentRunningTasks.Count(x => !task.IsTaskSequence() && task.GetRealTaskType() == x.GetType()) > 0;
        }

        private static bool HasSerializedNormalTaskBeenExecuted(List<ITask> executedTasks, SerializableTask task)
        {
            // Uses the same matching as the running check, applied to tasks that have already run.
            if (task.Id == "SetKeypadMode")
            {
                return executedTasks.Count(x =>
                {
                    if (x.GetType() == typeof(SetKeypadModeTask))
                    {
                        var xMode = ((SetKeypadModeTask)x).Mode;
                        var taskMode = (string)task.Parameters[0];

                        return !task.IsTaskSequence() && task.GetRealTaskType() == x.GetType() && xMode == taskMode;
                    }

                    return false;
                }) > 0;
            }

            return executedTasks.Count(x => !task.IsTaskSequence() && task.GetRealTaskType() == x.GetType()) > 0;
        }

        private static bool IsSerlializedDelegateTaskRunning(HashSet<ITask> currentRunningTasks, SerializableTask task)
        {
            // Only AbstractTask subclasses carry a Name. It is compared with the short name of the
            // type that GetRealTaskType returns; the WithTypeInstance delegate tasks set Name to
            // their delegate's type name.
            return currentRunningTasks.Count(x => x.GetType().IsSubclassOf(typeof(AbstractTask)) && task.GetRealTaskType().Name == ((AbstractTask)x).Name) > 0;
        }

        private static bool HasSerializedDelegateTaskBeenExecuted(List<ITask> executedTasks, SerializableTask task)
        {
            return executedTasks.Count(x => x.GetType().IsSubclassOf(typeof(AbstractTask)) && task.GetRealTaskType().Name == ((AbstractTask)x).Name) > 0;
        }

        /// <summary>
        /// Entry point. Passing null for either collection gives a plain structure graph. The
        /// builder is returned unbuilt, so callers can add to it before building.
        /// </summary>
        public static GraphBuilder GenerateSequenceGraph(SerializableSequence Sequence, HashSet<ITask> currentRunningTasks = null, List<ITask> executedTasks = null)
        {

            var clusters = GenerateClusters(Sequence, currentRunningTasks, executedTasks);

            // In DOT's "strict graph" mode, repeated edges between the same two nodes are merged,
            // so tasks that share a node name and a parent draw a single edge.
            var builder = new GraphBuilder()
                .SetType("strict graph")
                .SetName(Sequence.id)
                .AddGraphProperty("nodesep=0.1")
                .AddGraphProperty("splines=polyline");

            foreach (var cluster in clusters)
            {
                builder.AddCluster(cluster);
            }

            return builder;
        }
    }
}
