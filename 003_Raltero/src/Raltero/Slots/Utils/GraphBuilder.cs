/*
 * Assembles Graphviz DOT text. Build writes a header from type and name, then each graph property
 * ending in a semicolon, then each cluster body wrapped in a numbered subgraph, then a closing
 * brace. Settings must be made before Build. OpenGraphInBrowser embeds the built text in an HTML
 * page that calls Viz from a viz.js script, writes the page and opens it.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

namespace Raltero.Slots.Utils
{
    public class GraphBuilder
    {
        private StringBuilder output;
        /// <summary>
        /// In DOT, a strict graph is undirected and merges duplicate edges. Set "digraph" to draw
        /// arrows, and note that edges must then use "-&gt;".
        /// </summary>
        string type = "strict graph";
        string name = "default_name";

        List<string> graphProperties = new List<string>();

        List<string> clusters = new List<string>();

        public GraphBuilder()
        {
            output = new StringBuilder();
        }

        public GraphBuilder SetType(string type)
        {
            this.type = type;
            return this;
        }

        public GraphBuilder SetName(string name)
        {
            // Spaces become underscores so the name stays one DOT identifier, for example "My
            // Graph" becomes "My_Graph".
            this.name = name.Replace(" ", "_");
            return this;
        }

        public GraphBuilder AddGraphProperty(string property)
        {
            graphProperties.Add(property);
            return this;
        }

		public GraphBuilder AddCluster(string cluster)
		{
			clusters.Add(cluster);
			return this;
		}

        public string Build()
        {
            // Build appends to the same builder on every call, so a second call returns the first
            // graph followed by another copy.
            output.AppendLine(type + " " + name + " {");

            AddProperties();
            AddClusters();
            output.AppendLine("}");

            return output.ToString();
        }

        void AddClusters () {
            int clusterIndex = 0;
            foreach (string cluster in clusters)
            {
                // Graphviz draws a subgraph whose name starts with "cluster" as a boxed group, and
                // the running index keeps the names distinct: cluster0, cluster1 and so on.
                output.AppendLine("subgraph cluster" + clusterIndex + " {");
                output.AppendLine(cluster);
                output.AppendLine(" }");
                clusterIndex++;
            }
		}

        void AddProperties ()
        {
            foreach (string property in graphProperties)
            {
                output.AppendLine(" " + property + ";");
            }
        }

		/// <summary>
		/// Reads whatever output holds, so Build must run first. Line breaks are removed and double
		/// quotes escaped so that the DOT text fits inside one JavaScript string literal.
		/// </summary>
		public void OpenGraphInBrowser () {

			//Combination of custom HTML And JS that acess viz.js library to create Graphs from the code provided by us
			string HTMLJS = "<!DOCTYPE html><html>" +
							  "  <head>    <meta charset=\"utf-8\">" +
							  "    <title>Graph</title>" +
							  "  </head>" +
							  "  <body>" +
							  "    <script src=\"" + Path.Combine(Application.dataPath, "ModulesSymlinks/SPK/SlotsProductionKit/ScriptsOnly/Editor/Util/viz.js") +"\"></script>" +
							  "    <script>" +
							  "    document.body.innerHTML += Viz(\"" + output.Replace("\r\n","").Replace("\n","").Replace("\"","\\\"") + "\");" +
							  "    </script>  </body></html>";

			// The page goes to the Temp folder beside the data path and is opened with a file URL.
			File.WriteAllText (Application.dataPath + "/../Temp/graph.html", HTMLJS); 
			Application.OpenURL ("file:///" + Application.dataPath + "/../Temp/graph.html");

		}
    }
}
