/*
 * Builds a DOT-style digraph of a serializable state machine for display. GenerateClusters puts
 * every state into one filled cluster. It adds one edge per transition, labelled with the
 * transition's condition text when there is one. Nodes are boxes, except the optional current
 * state, which is filled red. GenerateStateMachineGraph wraps that cluster in a graph named after
 * the state machine.
 */
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Raltero.Slots.Utils;
using Raltero.Slots.GameStates;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.Sequences
{
    public class StateMachineGraphGenerator
    {
        /// <summary>
        /// Returns a list holding exactly one built cluster.
        /// </summary>
        private static List<string> GenerateClusters(SerializableStateMachine stateMachine, string currentState = "")
        {
            GraphClusterBuilder graphClusterBuilder = new GraphClusterBuilder()
                .AddGraphProperty("color=lightgrey")
                .AddGraphProperty("style=filled")
                .SetIsDigraph(true);

            List<string> resultClusters = new List<string>();
            Dictionary<string, SerializableGameState> nodes = new Dictionary<string, SerializableGameState>();

            foreach (SerializableGameState stateConfig in stateMachine.States)
            {
                foreach (SerializableStateTransition transitionConfig in stateConfig.Transitions)
                {
                    // Conditional transitions get a quoted label; plain ones get a bare edge.
                    if (transitionConfig.Condition.HasCondition())
                    {
                        graphClusterBuilder.AddEdge(stateConfig.Name, transitionConfig.TargetStateName, "label=\"" + GenerateConditionLabel(transitionConfig.Condition) + "\"");
                        continue;
                    }
                    
                    graphClusterBuilder.AddEdge(stateConfig.Name, transitionConfig.TargetStateName);
                }

                // Dictionary.Add throws on duplicate state names. Targets that are not in States
                // still get edges but no node properties.
                nodes.Add(stateConfig.Name, stateConfig);
            }

            foreach (var nodeName in nodes.Keys)
            {
                // An empty currentState highlights nothing. The highlighted node gets fill and
                // colour instead of the box shape.
                if (currentState != "" && nodeName == currentState)
                {
                    graphClusterBuilder.AddNodeProperties(nodeName, "style=filled", "color=red");
                    continue;
                }

                graphClusterBuilder.AddNodeProperties(nodeName, "shape=box");
            }

            resultClusters.Add(graphClusterBuilder.Build());
            return resultClusters;
        }

        private static string GenerateConditionLabel(SerializableCondition condition)
        {
            StringBuilder labelBuilder = new StringBuilder();
            GenerateConditionLabel(condition, labelBuilder);
            return labelBuilder.ToString();
        }
        
        /// <summary>
        /// Writes a condition's text recursively. And/Or-style conditions are joined infix with
        /// their Id between children; for example, children A and B under Id And give "A And B".
        /// Any other condition writes its Id, then each child after a space, so Id Not with child A
        /// gives "Not A". No parentheses are added, so nesting is flattened in the text.
        /// </summary>
        private static void GenerateConditionLabel(SerializableCondition condition, StringBuilder labelBuilder)
        {
            if (condition.IsComposedAndOr())
            {
                for (var i = 0; i < condition.SubConditions.Count; i++)
                {
                    // Children are cast with as; a child that is not a SerializableCondition
                    // becomes null here.
                    GenerateConditionLabel(condition.SubConditions[i] as SerializableCondition, labelBuilder);
                    if (i < condition.SubConditions.Count - 1)
                    {
                        labelBuilder.Append(string.Format(" {0} ", condition.Id));
                    }
                }
                
                return;
            }

            labelBuilder.Append(condition.Id);

            if (condition.IsComposed())
            {
                foreach (SerializableCondition conditionSubCondition in condition.SubConditions)
                {
                    labelBuilder.Append(" ");
                    GenerateConditionLabel(conditionSubCondition, labelBuilder);
                }
            }
        }

        /// <summary>
        /// Public entry point: a top-level digraph with tight node spacing and polyline edges,
        /// containing the generated cluster.
        /// </summary>
        public static GraphBuilder GenerateStateMachineGraph(SerializableStateMachine stateMachineConfig, string currentState = "")
        {
            var clusters = GenerateClusters(stateMachineConfig, currentState);
            GraphBuilder graphBuilder = new GraphBuilder()
                .SetType("digraph")
                .SetName(stateMachineConfig.name)
                .AddGraphProperty("nodesep=0.1")
                .AddGraphProperty("splines=polyline");

            foreach (string cluster in clusters)
            {
                graphBuilder.AddCluster(cluster);
            }

            return graphBuilder;
        }
    }
}
