/*
 * Accumulates the body of one Graphviz DOT cluster as text. Chained calls queue graph attributes,
 * edge statements and node attribute statements in separate lists, and Build writes them into one
 * string in that fixed order. Edge direction is fixed at the moment each edge is added, so
 * SetIsDigraph has to be called before AddEdge to take effect. Spaces in node names become
 * underscores in both edge and node statements, so the same name matches in each.
 */
using System.Collections.Generic;
using System.Text;
using Frame.Orchestration.Serializable;

namespace Frame.Utils
{
    public class GraphClusterBuilder
    {
        private readonly StringBuilder output;
        private bool isDigraph;
        private string name = "default_name";
        private readonly List<string> clusterProperties = new List<string>();
        private readonly List<string> edges = new List<string>();
        private readonly List<string> nodesProperties = new List<string>();
        private readonly HashSet<string> uniqueNodes = new HashSet<string>();

        public GraphClusterBuilder()
        {
            output = new StringBuilder();
        }

        public GraphClusterBuilder SetIsDigraph(bool isDigraph)
        {
            this.isDigraph = isDigraph;
            return this;
        }

        public GraphClusterBuilder AddGraphProperty(string property)
        {
            // Each property is stored as one DOT attribute statement ending in a semicolon, e.g.
            // "color=lightgrey" becomes " color=lightgrey;".
            clusterProperties.Add($" {property};");
            return this;
        }

        public GraphClusterBuilder AddEdge(string father, string son, params string[] properties)
        {
            // The arrow is taken from the flag's value now, so edges added before
            // SetIsDigraph(true) keep "--".
            var edgeType = isDigraph ? "->" : "--";
            var propertyOutput = "";

            if (properties.Length != 0)
            {
                propertyOutput += " [";
                foreach (var property in properties)
                    propertyOutput += $"{property},";
                propertyOutput.Remove(propertyOutput.Length - 1);
                propertyOutput += "]";
            }

            // Example: an undirected AddEdge("Main Menu", "Shop") with no properties stores "
            // Main_Menu -- Shop;".
            edges.Add(
                $" {father.Replace(" ", "_")} {edgeType} {son.Replace(" ", "_")}{propertyOutput};");
            return this;
        }

        public GraphClusterBuilder AddNodeProperties(string node, params string[] properties)
        {
            var propertyOutput = "";

            if (properties.Length != 0)
            {
                propertyOutput += " [";
                foreach (var property in properties) propertyOutput += $"{property},";
                propertyOutput.Remove(propertyOutput.Length - 1);
                propertyOutput += "]";
            }

            nodesProperties.Add($"{node.Replace(" ", "_")}{propertyOutput};");
            return this;
        }

        /// <summary>
        /// Graph attributes are written first, then edges, then node attribute statements.
        /// </summary>
        public string Build()
        {
            foreach (var clusterProperty in clusterProperties)
                output.AppendLine($" {clusterProperty}");
            foreach (var edge in edges)
                output.AppendLine(edge);
            foreach (var nodesProperty in nodesProperties)
                output.AppendLine(nodesProperty);
            return output.ToString();
        }
    }
}
