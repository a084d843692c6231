/*
 * Gives a grid element an int id and integer x and y cell coordinates.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{
    public interface ICustomGridElement
    {
        int gridX { get; set; }
        int gridY { get; set; }
        int id { get; set; }
    }

}
