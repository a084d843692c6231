/*
 * Attribute that registers a class as a condition under an Id and a Group; the conditions cache
 * scans loaded assemblies for it and reads Description and IsComposed back from it.
 */
using System;

namespace Frame.Orchestration.Serializable
{
    public class Condition : Attribute
    {
        private const string DEFAULT_GROUP = "Default";
        
        private readonly string _id;
        private readonly string _group;
        
        public string Id { get { return _id; } }
        public string Group { get { return _group; } }
        public string Description { get; set; }
        public bool IsComposed { get; set; }

        /// <summary>
        /// With no group given, the condition lands in the "Default" group, so two conditions with
        /// the same Id only collide when their groups also match.
        /// </summary>
        public Condition(string id, string group = DEFAULT_GROUP, bool isComposed = false)
        {
            _id = id;
            _group = group;
            Description = "";
            IsComposed = isComposed;
        }
    }
}
