using System;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    /// <summary>
    /// Marks a condition class with the id used in config. isComposed marks conditions that wrap
    /// subconditions.
    /// </summary>
    public class SPKCondition : Attribute
    {
        public SPKCondition(string name, bool isComposed=false)
        {
            Id          = name;
            Description = "";
            IsComposed  = isComposed;
        }

        public string Id           { get; private set; }
        public string Description  { get; set; }
        public bool   IsComposed   { get; set; }
    }
}
