/*
 * Builds a Graphviz DOT description of every task sequence in a game state machine and copies it
 * to the system clipboard. Export first resets the shared builder and maps. It then walks all
 * sequences to record which tasks are guarded by conditions and which nested TaskSequences exist.
 * Only after that does it write text: a legend, one cluster per state sequence, then one cluster
 * per nested sequence. Each of these is wrapped in its own strict graph block, so the clipboard
 * holds several graphs in a row. The state machine is resolved in Start, so Start must run before
 * Export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Raltero.Slots.GameStates;
using Raltero.Slots.GameStates.States;
using Raltero.Slots.Reels.Tumbling;
using Raltero.Slots.Sequences;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Symbols.Tasks;
using UnityEngine;

namespace Games {
    public class DebugExportFSM : MonoBehaviour {
        private const bool CONDITIONS_WITH_NODE = false;
        /// <summary>
        /// "--" is the undirected edge operator, which matches the graph (not digraph) header
        /// written by WriteGraphHeader.
        /// </summary>
        private const string EDGE_FORMAT = "{0} -- {1}";
        private const string EDGE_WITH_CONDITION_FORMAT = "{0} -- {1} [label=\"{2}\" , arrowType=diamond]";
        /// <summary>
        /// Placeholders: {0} node id, {1} visible label, {2} fill colour, {3} extra attributes that
        /// begin with a comma, or an empty string.
        /// </summary>
        private const string NODE_FORMAT = "{0} [label=\"{1}\", color={2},style=filled {3}]";
        private const string ASYNC_NODE_FORMAT = "{0} [label=\"(Async) {1}\", color={2},style=filled {3}]";

        private const string DEFAULT_NODE_COLOR = "grey";
        private const string ABORTABLE_NODE_COLOR = "orange";
        private const string CONDITION_NODE_COLOR = "yellow";
        private const string SEQUENCE_NODE_COLOR = "cyan";

        /// <summary>
        /// Starts with a comma so it can be appended after style=filled inside NODE_FORMAT's
        /// bracket list.
        /// </summary>
        private const string CONDITION_NODE_STYLE = ",shape=Mdiamond";

        private const string STATE_CLUSTER_BACKGROUND_COLOR = "lightgrey";
        private const string SEQUENCE_CLUSTER_BACKGROUND_COLOR = "lightblue";

        /// <summary>
        /// Must carry a component implementing IGameStateMachine; it is looked up once in Start.
        /// </summary>
        [SerializeField] private GameObject stateMachineGO = null;
        private IGameStateMachine stateMachine;
        /// <summary>
        /// Keyed by the sequence itself, so each nested sequence gets its own inner cluster even
        /// when several share a task name.
        /// </summary>
        private Dictionary<object, object> innerSequences = new Dictionary<object, object>();
        /// <summary>
        /// Maps a task to the condition on the edge leading into it. WriteTask uses it to choose a
        /// labelled edge. Filled with Dictionary.Add, so the same task instance met twice throws
        /// ArgumentException.
        /// </summary>
        private Dictionary<ITask, ICondition> conditions = new Dictionary<ITask, ICondition>();

        private int conditionsCounter;
        /// <summary>
        /// Gives every cluster a unique subgraph name and node-id prefix. It is bumped after every
        /// WriteCluster call, even when that call writes nothing because the sequence is empty.
        /// </summary>
        private int clusterCounter;

        private StringBuilder graphBuilder;

        private void Start() {
            stateMachine = stateMachineGO.GetComponent<IGameStateMachine>();
        }

        /// <summary>
        /// Order matters: WriteTask reads conditions and WriteInnerClusters iterates
        /// innerSequences, so both maps must be complete before any cluster is written.
        /// </summary>
        public void Export() {
            InitGlobals();

            List<IGameStateWithoutEnum> sequenceStates = stateMachine.GetSequenceStates();

            GatherConditionsAndInnerClusters(sequenceStates);

            WriteLegend();
            WriteClusters(sequenceStates);
            WriteInnerClusters();

            GUIUtility.systemCopyBuffer = graphBuilder.ToString();
            Debug.Log("State machine exported to the clipboard");
        }

        /// <summary>
        /// Written as its own graph block, so the legend is not inside any state cluster.
        /// </summary>
        private void WriteLegend() {
            WriteGraphHeader();
            string legend = "Legend [shape=none, margin=0, label=<" +
                            "    <TABLE BORDER=\"0\" CELLBORDER=\"1\" CELLSPACING=\"0\" CELLPADDING=\"4\">" +
                            "     <TR>" +
                            "      <TD COLSPAN=\"2\"><B>Legend</B></TD>" +
                            "     </TR>" +
                            "     <TR>" +
                            "      <TD>Normal Task</TD>" +
                            "      <TD BGCOLOR=\"GREY\"></TD>" +
                            "     </TR>" +
                            "     <TR>" +
                            "      <TD>Abortable Task</TD>" +
                            "      <TD BGCOLOR=\"ORANGE\"></TD>" +
                            "     </TR>" +
                            "     <TR>" +
                            "      <TD>Task Sequence</TD>" +
                            "      <TD BGCOLOR=\"CYAN\"></TD>" +
                            "     </TR>" +
                            "    </TABLE>" +
                            "   >];";
            WriteLine(legend);
            WriteGraphFooter();
        }

        private void WriteGraphHeader() {
            // "strict" makes Graphviz merge duplicate edges, so a transition emitted twice is
            // drawn once.
            WriteLine("strict graph StateMachine {");
            WriteLine("rankdir=LR");
            WriteLine("nodesep=0.1");
            WriteLine("ranksep=0");
        }

        /// <summary>
        /// Opens a fresh top-level graph and then a subgraph named "cluster" plus the counter.
        /// Graphviz draws a subgraph as a boxed cluster only when its name starts with "cluster".
        /// The box is titled "state : sequence name".
        /// </summary>
        private void WriteClusterHeader(string stateName, string sequenceName, string color) {
            WriteGraphHeader();
            WriteLine("subgraph cluster" + clusterCounter + " {");
            WriteLine("label=\"" + stateName + " : " + sequenceName + "\"");
            WriteLine("color=" + color);
            WriteLine("style=filled");
        }

        /// <summary>
        /// Closes the subgraph and then the enclosing graph opened by WriteClusterHeader.
        /// </summary>
        private void WriteClusterFooter() {
            WriteLine("}");

            WriteGraphFooter();
        }

        private void WriteGraphFooter() {
            graphBuilder.AppendLine("}");
        }

        /// <summary>
        /// Fresh collections on every Export, so entries from an earlier export do not leak into
        /// the next one.
        /// </summary>
        private void InitGlobals() {
            graphBuilder = new StringBuilder();
            clusterCounter = 0;
            innerSequences = new Dictionary<object, object>();
            conditions = new Dictionary<ITask, ICondition>();
        }

        private void WriteClusters(List<IGameStateWithoutEnum> sequenceStates) {
            foreach (IGameStateWithoutEnum gameState in sequenceStates) {
                foreach (object taskSequence in gameState.GetAllTaskSequences()) {
                    WriteCluster(gameState.Name, taskSequence, STATE_CLUSTER_BACKGROUND_COLOR);

                    clusterCounter++;
                }
            }
        }

        private void WriteInnerClusters() {
            foreach (object taskSequence in innerSequences.Values) {
                // Nested sequences are titled with their own type name from GetTaskName rather
                // than a state name.
                WriteCluster(GetTaskName(taskSequence), taskSequence, SEQUENCE_CLUSTER_BACKGROUND_COLOR);

                clusterCounter++;
            }
        }

        private void GatherConditionsAndInnerClusters(List<IGameStateWithoutEnum> sequenceStates) {
            // Both walks run per top-level sequence, so conditions from nested sequences are
            // collected as GatherAllInnerClusters recurses.
            sequenceStates.ForEach(x => x.GetAllTaskSequences().ForEach(y => {
                                                   GatherConditions(y);

                                                   GatherAllInnerClusters(y);
                                               }
                                           )
                                  );
        }

        /// <summary>
        /// Conditions come either from a ConditionalTaskSequence itself or from a Decision whose
        /// Sequence is one. Any other sequence type adds no conditions.
        /// </summary>
        private void GatherConditions(object taskSequence) {
            Dictionary<ITask, ICondition> taskConditions = null;

            if (taskSequence is ConditionalTaskSequence) {
                taskConditions = ((ConditionalTaskSequence) taskSequence).GetTaskConditions();
            } else if (taskSequence is Raltero.Slots.Sequences.Decisions.Decision) {
                ITask sequence = ((Raltero.Slots.Sequences.Decisions.IDecision) taskSequence).Sequence;
                if (sequence is ConditionalTaskSequence) {
                    taskConditions = ((ConditionalTaskSequence) sequence).GetTaskConditions();
                }
            }

            if (taskConditions != null) {
                foreach (ITask task in taskConditions.Keys) {
                    conditions.Add(task, taskConditions[task]);
                }
            }
        }

        private void GatherAllInnerClusters(object taskSequence) {
            Dictionary<ITask, List<ITask>> allTasksInSequence = null;
            // Throws InvalidCastException unless taskSequence is a Decision or a TaskSequence, and
            // for a Decision its Sequence must also be a TaskSequence.
            CastTypeOfSequence(taskSequence, ref allTasksInSequence);

            foreach (ITask fatherTask in allTasksInSequence.Keys) {
                foreach (ITask innerTask in allTasksInSequence[fatherTask]) {
                    if (innerTask is TaskSequence) {
                        // Keying by the instance stores a nested sequence reached through several
                        // parents only once, so it gets a single inner cluster.
                        innerSequences[innerTask] = innerTask;

                        GatherConditions(innerTask);
                        GatherAllInnerClusters(innerTask);
                    }
                }
            }
        }

        private void WriteCluster(string stateName, object taskSequence, string color) {
            HashSet<string> bufferToWriteAfter = new HashSet<string>();
            // Node ids are prefixed with the state name and counter: state "Idle" at counter 0
            // gives ids such as Idle0_Start. This keeps the same task type in different clusters
            // as separate nodes.
            var sequencePrefix = stateName + clusterCounter;
            Dictionary<ITask, List<ITask>> allTasksInSequence = null;
            string sequenceName = CastTypeOfSequence(taskSequence, ref allTasksInSequence);

            // An empty sequence writes nothing at all, not even the graph header.
            if (allTasksInSequence.Count == 0) {
                return;
            }

            WriteClusterHeader(stateName, sequenceName, color);

            foreach (ITask fatherTask in allTasksInSequence.Keys) {
                foreach (ITask innerTask in allTasksInSequence[fatherTask]) {
                    WriteTask(innerTask, sequencePrefix, fatherTask, bufferToWriteAfter);
                }
            }

            // Node declarations are buffered in a HashSet and written after all edges. A node
            // shared by several edges produces an identical string each time, so it is declared
            // once.
            foreach (string labelInfo in bufferToWriteAfter) {
                WriteLine(labelInfo);
            }

            WriteClusterFooter();
        }

        private void WriteTask(ITask innerTask, string sequencePrefix, ITask fatherTask,
                               HashSet<string> bufferToWriteAfter) {
            string innerTaskName = GetTaskName(innerTask);
            string fatherTaskName = GetTaskName(fatherTask);

            // The sequence's root task shows up as EmptyTask; renaming it gives each cluster a
            // readable "Start" node.
            if (fatherTaskName == "EmptyTask") {
                fatherTaskName = "Start";
            }

            var shortenedPrefix = sequencePrefix;

            var origin = shortenedPrefix + "_" + fatherTaskName;
            var destination = shortenedPrefix + "_" + innerTaskName;

            if (conditions.ContainsKey(innerTask)) {
                WriteCondition(innerTask, bufferToWriteAfter, shortenedPrefix, origin, destination);
            } else {
                WriteLine(EDGE_FORMAT, origin, destination);
            }

            // Conditions are drawn as edge labels rather than nodes, so isCondition is false.
            // Async is detected only by "Async" appearing in the task's ToString.
            WriteLabel(origin, fatherTaskName, bufferToWriteAfter, fatherTask is IAbortable, fatherTask is TaskSequence, false,
                       fatherTask.ToString().Contains("Async"));
            WriteLabel(destination, innerTaskName, bufferToWriteAfter, innerTask is IAbortable, innerTask is TaskSequence,
                       false, innerTask.ToString().Contains("Async"));
        }

        private void WriteCondition(ITask innerTask, HashSet<string> bufferToWriteAfter, string shortenedPrefix, string origin,
                                    string destination) {
            ICondition condition = conditions[innerTask];

            string conditionLabel = GetConditionLabel(condition);
            WriteLine(EDGE_WITH_CONDITION_FORMAT, origin, destination, conditionLabel);
        }

        /// <summary>
        /// Or, And and Not use their ToString, which can describe the combined conditions. Any
        /// other condition is labelled with its type name, or its first generic argument's name.
        /// </summary>
        private static string GetConditionLabel(ICondition condition) {
            string conditionLabel = GetTaskName(condition);
            if (condition is Or || condition is And || condition is Not) {
                conditionLabel = condition.ToString();
            }

            return conditionLabel;
        }

        private void WriteLine(string format, params string[] parameters) {
            graphBuilder.AppendLine(string.Format(format, parameters));
        }

        private void WriteLine(string format) {
            graphBuilder.AppendLine(format);
        }

        /// <summary>
        /// A Decision contributes its Name and the tasks of its inner Sequence. A plain
        /// TaskSequence contributes an empty name, so its cluster label ends in " : ".
        /// </summary>
        private static string CastTypeOfSequence(object taskSequence,
                                                 ref Dictionary<ITask, List<ITask>> allTasksInSequence) {
            string sequenceName = "";

            if (taskSequence is Raltero.Slots.Sequences.Decisions.Decision) {
                var decision = (Raltero.Slots.Sequences.Decisions.Decision) taskSequence;
                allTasksInSequence = ((TaskSequence) decision.Sequence).GetAllTasks();
                sequenceName = decision.Name;
            } else {
                var ts = (TaskSequence) taskSequence;
                allTasksInSequence = ts.GetAllTasks();
                sequenceName = "";
            }

            return sequenceName;
        }

        /// <summary>
        /// Colour precedence, from weakest to strongest, is grey default, then orange abortable,
        /// then yellow condition, then cyan sequence. An abortable task that is also a TaskSequence
        /// is drawn cyan.
        /// </summary>
        private void WriteLabel(string id, string label, HashSet<string> bufferToWriteAfter, bool isAbortable,
                                bool isSequence, bool isCondition, bool isAsync) {
            string color = DEFAULT_NODE_COLOR;
            if (isAbortable) {
                color = ABORTABLE_NODE_COLOR;
            }

            string style = "";
            if (isCondition) {
                style = CONDITION_NODE_STYLE;
                color = CONDITION_NODE_COLOR;
            }

            if (isSequence) {
                color = SEQUENCE_NODE_COLOR;
            }

            string format = NODE_FORMAT;
            if (isAsync) {
                format = ASYNC_NODE_FORMAT;
            }
            
            string nodeLabel = string.Format(format, id, label, color, style);

            WriteToBuffer(bufferToWriteAfter, nodeLabel);
        }

        private void WriteToBuffer(HashSet<string> bufferToWriteAfter, string text) {
            bufferToWriteAfter.Add(text);
        }

        /// <summary>
        /// A generic task type is named after its first generic argument, so a task of type
        /// X&lt;Foo&gt; gets the name "Foo".
        /// </summary>
        private static string GetTaskName(object task) {
            var genericArguments = task.GetType().GetGenericArguments();
            string name = genericArguments.Length != 0 ? genericArguments[0].Name : task.GetType().Name;
            if (task.GetType() == typeof(Raltero.Slots.Animation.WaitForSecondsTask)) {
                var waitTask = (Raltero.Slots.Animation.WaitForSecondsTask) task;
                // Appends the duration so waits of different lengths become separate nodes. The
                // dot is swapped for an underscore so the id stays a plain DOT identifier: 1.5
                // seconds gives WaitForSecondsTask1_5.
                name += waitTask.Seconds.ToString().Replace(".","_");
            }

            return name;
        }
    }
}
