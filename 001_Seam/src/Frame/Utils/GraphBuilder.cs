/*
 * Builds Graphviz DOT text through chained setters that record the graph type, name, top-level
 * properties and cluster bodies. Build writes them all into one text, and OpenGraphInBrowser wraps
 * that text in an HTML page rendered by the Viz script, then opens it. Build must run before
 * OpenGraphInBrowser, because the page uses whatever the builder already holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace Frame.Utils
{
    public class GraphBuilder
    {
        StringBuilder output;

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
            // Spaces become underscores so that a name such as "My Graph" stays one DOT
            // identifier, My_Graph.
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
            output.AppendLine(type + " " + name + " {");
            AddProperties();
            AddClusters();
            output.AppendLine("}");

            return output.ToString();
        }

        void AddClusters()
        {
            var i = 0;
            foreach (var cluster in clusters)
            {
                // Clusters are named in insertion order (cluster0, cluster1 and so on), and DOT
                // draws subgraphs whose names start with cluster as boxed groups.
                output.AppendLine("subgraph cluster"+i+" {");
                output.AppendLine(cluster);
                output.AppendLine(" }");
                i++;
            }
        }

        void AddProperties()
        {
            foreach (var property in graphProperties)
            {
                output.AppendLine(" " + property + ";");
            }
        }

        public void OpenGraphInBrowser()
        {
            // Line breaks are stripped and double quotes escaped so the DOT text fits inside one
            // JavaScript string literal; StringBuilder.Replace edits output itself.
            var htmlData =
                "<!DOCTYPE html>" +
                "<html>" +
                "  <head>" +
                "    <meta charset=\"utf-8\">" +
                "    <title>Graph</title>" +
                "  </head>" +
                "  <body>" +
                "    <script src=\"../../utility-scripts/viz.js\"></script>" +
                "    <script>" +
                "    document.body.innerHTML += Viz(\"" +
                output.Replace("\r\n", "").Replace("\n", "").Replace("\"", "\\\"") +
                "\");" +
                "    </script>" +
                "  </body>" +
                "</html>";

            // The page is written to the project's Temp folder beside Assets and opened through a
            // file URL.
            File.WriteAllText(Application.dataPath + "/../Temp/graph.html", htmlData);
            Application.OpenURL("file:///" + Application.dataPath + "/../Temp/graph.html");
        }
    }
}
