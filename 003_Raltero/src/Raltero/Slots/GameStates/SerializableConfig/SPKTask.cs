/*
 * Attribute that gives a task class a Name, which DebugFindAllTaskClassnames lists beside the
 * class name, and a Description that starts empty.
 */
using System;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    public class SPKTask : Attribute
    {
        public SPKTask(string name)
        {
            Name        = name;
            Description = "";
        }

        public string Name        { get; private set; }
        public string Description { get; set; }
    }
}
