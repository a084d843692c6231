/*
 * Attribute that names a class as a task, optionally within a group (default "Default"), with an
 * editable description; the debug class-name lister reads its Name.
 */
using System;

namespace Frame.Orchestration.Serializable
{
    public class Task : Attribute
    {
        private const string DEFAULT_GROUP = "Default";
        
        private readonly string _name;
        private readonly string _group;
        
        public string Name { get { return _name; } }
        public string Group { get { return _group; } }
        public string Description { get; set; }
        
        public Task(string name, string group = DEFAULT_GROUP)
        {
            _name = name;
            _group = group;
            Description = "";
        }
    }
}
