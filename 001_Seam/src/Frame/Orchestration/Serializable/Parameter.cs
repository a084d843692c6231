/*
 * Attribute that declares one named, typed parameter of a condition class; a class can carry
 * several of them, and the conditions cache sorts them by Index to fix their order.
 */
using System;
using UnityEngine;

namespace Frame.Orchestration.Serializable
{
    [AttributeUsage(validOn: AttributeTargets.Class, AllowMultiple = true)]
    public class Parameter : Attribute
    {
        private readonly string _name;
        private readonly Type _type;

        public int Index { get; set; }

        public string Name { get { return _name; } }
        public Type Type { get { return _type; } }

        public Parameter(string name, Type type)
        {
            _name = name;
            this._type = type;
        }
        
        /// <summary>
        /// Each attribute instance is its own TypeId, so several Parameter attributes on one class
        /// stay distinct instead of being treated as one.
        /// </summary>
        public override object TypeId
        {
            get { return this; }
        }
    }
}
