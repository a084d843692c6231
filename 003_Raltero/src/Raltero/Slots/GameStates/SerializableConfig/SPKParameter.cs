/*
 * Attribute that can be placed several times on one class. Each instance names one parameter and
 * its Type, and Index can be set after construction.
 */
using System;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)  // multiuse attribute
    ]
    public class SPKParameter : Attribute
    {
        private readonly string _name;
        private readonly Type _type;

        public int Index { get; set; }
        public string Name { get { return _name; } }
        public Type Type { get { return _type; } }

        public SPKParameter(string name, Type type)
        {
            _name = name;
            _type = type;
        }
    
        /// <summary>
        /// Returning the instance itself makes each application its own identity when attributes
        /// are compared by TypeId.
        /// </summary>
        public override object TypeId {
            get { return this; }
        }
    }
}
