using System;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    /// <summary>
    /// Marks a condition class with the id used in config. isComposed marks conditions that wrap
    /// subconditions.
    /// </summary>
    public class SPKCondition : Attribute
    {
        /// <summary>
        /// isNot and inverted both mark a condition that passes when its check fails; hasParameter
        /// tells whether it takes a parameter and shouldLog whether its result is logged.
        /// </summary>
        public SPKCondition(string name, bool isComposed=false, bool isNot=false, bool inverted=false, bool hasParameter=true, bool shouldLog=true, bool isLocalCondition=false)
        {
            Id           = name;
            Description  = "";
            IsComposed   = isComposed;
            IsNot        = isNot || inverted;
            HasParameter = hasParameter;
            ShouldLog    = shouldLog;
            IsLocalCondition = isLocalCondition;
        }

        public string Id           { get; private set; }
        public string Description  { get; set; }
        public bool   IsComposed   { get; set; }
        public bool   IsNot        { get; private set; }
        public bool   HasParameter { get; private set; }
        public bool   ShouldLog    { get; private set; }
        public bool   IsLocalCondition { get; private set; }
    }
}
