using System;

namespace Frame.Orchestration.Serializable
{
    /// <summary>
    /// Describes a service interface for the tools that list bindings: its title, a description
    /// and the group it is shown under.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public class Interface : Attribute
    {
        private readonly string _name;
        private readonly string _description;
        private readonly string _group;

        public string Name { get { return _name; } }
        public string Description { get { return _description; } }
        public string Group { get { return _group; } }

        public Interface(string name, string description, string group)
        {
            _name = name;
            _description = description;
            _group = group;
        }
    }
}
