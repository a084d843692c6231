/*
 * Value object that holds a multiplier's position, name and integer value. All three are set once
 * in the constructor and exposed through read-only properties.
 */
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Multiplier
{
    public class MultiplierVO
    {
        Vector2 coordinates;
        string name;
        int value;

        public MultiplierVO(Vector2 coordinates, string name, int value)
        {
            this.coordinates = coordinates;
            this.name = name;
            this.value = value;
        }

        public Vector2 Coordinates => coordinates;

        public string Name => name;

        public int Value => value;
    }
}
