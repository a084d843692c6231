/*
 * Renders a serializable state machine as a directed DOT graph with one current state highlighted.
 * GenerateClusters adds one edge per transition, labelled with a text form of its condition, and
 * then a node statement per state. GenerateConditionLabel builds that text recursively through
 * nested conditions. GenerateStateMachineGraph wraps the single cluster in a "digraph" named after
 * the state machine.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Frame.Orchestration.Serializable;

namespace Frame.Utils
{
    public class StateMachineGraphGenerator
    {
        private static List<string> GenerateClusters(SerializableStateMachine stateMachine,
            string currentState = "")
        {
            var graphClusterBuilder = new GraphClusterBuilder()
                .AddGraphProperty("color=lightgrey")
                .AddGraphProperty("style=filled")
                .SetIsDigraph(true);
            var clusters = new List<string>();
            var statesByName = new Dictionary<string, SerializableGameState>();

            foreach (var state in stateMachine.States)
            {
                foreach (var transition in state.Transitions)
                {
                    if (transition.Condition.HasCondition())
                        graphClusterBuilder.AddEdge(state.Name, transition.TargetStateName,
                            $"label=\"{GenerateConditionLabel(transition.Condition)}\"");
                    else
                        graphClusterBuilder.AddEdge(state.Name, transition.TargetStateName);
                }

                // Add throws ArgumentException on a repeated state name, so state names must be
                // unique.
                statesByName.Add(state.Name, state);
            }

            foreach (var stateName in statesByName.Keys)
            {
                // An empty currentState highlights nothing. The matching state is filled red and
                // keeps Graphviz's default ellipse, while all others become boxes.
                if (currentState != "" && stateName == currentState)
                    graphClusterBuilder.AddNodeProperties(stateName, "style=filled", "color=red");
                else
                    graphClusterBuilder.AddNodeProperties(stateName, "shape=box");
            }

            clusters.Add(graphClusterBuilder.Build());
            return clusters;
        }

        private static string GenerateConditionLabel(SerializableCondition condition)
        {
            var labelBuilder = new StringBuilder();
            GenerateConditionLabel(condition, labelBuilder);
            return labelBuilder.ToString();
        }

        private static void GenerateConditionLabel(SerializableCondition condition,
            StringBuilder labelBuilder)
        {
            // And/or composites print their subconditions joined by the composite's own Id, e.g.
            // subconditions X and Y under Id C give "X C Y"; nested composites expand in place.
            if (condition.IsComposedAndOr())
            {
                for (var i = 0; i < condition.SubConditions.Count; i++)
                {
                    GenerateConditionLabel(condition.SubConditions[i] as SerializableCondition,
                        labelBuilder);
                    if (i < condition.SubConditions.Count - 1)
                        labelBuilder.Append($" {condition.Id} ");
                }

                return;
            }

            // Other conditions print their Id. For other composed kinds, each subcondition's label
            // follows after a space, e.g. "C X Y".
            labelBuilder.Append(condition.Id);

            if (!condition.IsComposed()) return;

            foreach (SerializableCondition subCondition in condition.SubConditions)
            {
                labelBuilder.Append(" ");
                GenerateConditionLabel(subCondition, labelBuilder);
            }
        }

        public static GraphBuilder GenerateStateMachineGraph(
            SerializableStateMachine stateMachineConfig,
            string currentState = "")
        {
            var clusters = GenerateClusters(stateMachineConfig, currentState);
            var graphBuilder = new GraphBuilder().SetType("digraph").SetName(stateMachineConfig.name)
                .AddGraphProperty("nodesep=0.1").AddGraphProperty("splines=polyline");
            foreach (var cluster in clusters) graphBuilder.AddCluster(cluster);
            return graphBuilder;
        }
    }
}
