/*
 * Builds the body text of one DOT subgraph, suited to pass to GraphBuilder.AddCluster. Build emits
 * cluster properties, then edges, then node attribute lines, in that order. Edge and node names
 * have spaces replaced by underscores. Each edge's operator is fixed by isDigraph at the time
 * AddEdge is called.
 */
using System.Text;
using System.Collections.Generic;

namespace Raltero.Slots.Utils
{
    public class GraphClusterBuilder
    {
        private StringBuilder output;

        /// <summary>
        /// Must match the enclosing graph's type, "--" for a graph and "-&gt;" for a digraph. Set
        /// it before adding edges, because edges already added keep their operator.
        /// </summary>
        bool isDigraph;

        string name = "default_name";

        HashSet<string> uniqueNodes = new HashSet<string>();

        List<string> clusterProperties = new List<string>();

        List<string> edges = new List<string>();

        List<string> nodesProperties = new List<string>();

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
            // The space added here plus the one Build adds gives two leading spaces, so
            // "rank=same" ends up as "  rank=same;".
            clusterProperties.Add(" " + property + ";");
            return this;
        }

        public GraphClusterBuilder AddEdge(string father, string son, params string[] properties)
        {
            string type = isDigraph ? "->" : "--";

            string propertiesString = "";
            // With no attributes, nothing is appended. For example, AddEdge("a b", "c",
            // "color=red", "style=dashed") yields " a_b -- c [color=red,style=dashed];".
            if (properties.Length > 0)
            {
                propertiesString += " [";
                foreach (string property in properties)
                {
                    propertiesString += property + ",";
                }
                // Drops the trailing comma left by the loop.
                propertiesString = propertiesString.Remove(propertiesString.Length - 1);
                propertiesString += "]";
            }

            edges.Add(" " + father.Replace(" ", "_") + " " + type + " " + son.Replace(" ", "_") + propertiesString + ";");

            return this;
        }

        public GraphClusterBuilder AddNodeProperties(string node, params string[] properties)
        {
            string propertiesString = "";
            if (properties.Length > 0)
            {
                propertiesString += " [";
                foreach (string property in properties)
                {
                    propertiesString += property + ",";
                }
                propertiesString = propertiesString.Remove(propertiesString.Length - 1);
                propertiesString += "]";
            }
            // Node lines use the same bracket format but have no leading space, for example
            // "node_1 [label=x];".
            nodesProperties.Add(node.Replace(" ", "_") + propertiesString + ";");
            return this;
        }

        public string Build()
        {
            foreach (string property in clusterProperties)
            {
                output.AppendLine(" " + property);
            }

            foreach (string edge in edges)
            {
                output.AppendLine(edge);
            }

            foreach (string nodeProperties in nodesProperties)
            {
                output.AppendLine(nodeProperties);
            }

            // Like GraphBuilder, Build appends to its builder, so calling it again repeats the
            // content.
            return output.ToString();
        }
    }
}
