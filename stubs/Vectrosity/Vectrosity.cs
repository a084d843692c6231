// Stand-in for Vectrosity (line drawing library): VectorLine with its line object, colour, 3D drawing and registered end caps.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType
    {
        Continuous,
        Discrete,
        Points
    }

    public enum Joins
    {
        Fill,
        Weld,
        None
    }

    public enum EndCap
    {
        Front,
        Back,
        Both,
        Mirror,
        None
    }

    /// <summary>
    /// A line through the given points, held on its own GameObject (vectorObject). Drawing records
    /// that the current points are shown; end caps are looked up by name among the registered ones.
    /// </summary>
    public class VectorLine
    {
        private static readonly Dictionary<string, Material> EndCaps = new Dictionary<string, Material>();

        public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType, Joins joins)
        {
            this.name = name;
            this.points3 = new List<Vector3>(points);
            this.material = material;
            lineWidth = width;
            this.lineType = lineType;
            this.joins = joins;
            vectorObject = new GameObject(name);
        }

        public string name;
        public List<Vector3> points3;
        public Material material;
        public float lineWidth;
        public LineType lineType;
        public Joins joins;
        public Color color = Color.white;
        public GameObject vectorObject;
        public bool isDrawn3D;

        private string _endCap;

        /// <summary>Name of a registered end cap drawn at the line's ends; an unknown name is ignored.</summary>
        public string endCap
        {
            get { return _endCap; }
            set { _endCap = value != null && EndCaps.ContainsKey(value) ? value : null; }
        }

        public void SetColor(Color lineColor)
        {
            color = lineColor;
        }

        public void Draw3D()
        {
            isDrawn3D = true;
        }

        public static void SetEndCap(string name, EndCap capType, Material material, Texture2D texture)
        {
            EndCaps[name] = material;
        }

        public static void RemoveEndCap(string name)
        {
            EndCaps.Remove(name);
        }
    }
}
