/*
 * Draws a payline as a Vectrosity 3D line through the inspector points. The line is parented under
 * this object at the first point's depth, with an optional end cap that is registered once per
 * material name across all instances.
 */
using Vectrosity;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.SPK_Classic777
{
    public class SSShowVectorPaylines : MonoBehaviour
    {
        public Vector3[] lines = new Vector3[5];
        public float width = 1;
        public Color color = Color.white;
        public string lineNumber;
        public Material material;
        public Material endCap;

        private VectorLine _line;

        /// <summary>
        /// Static, so it is shared by every payline; it records the end cap names already
        /// registered with VectorLine.
        /// </summary>
        private static List<string> _registeredCaps = new List<string>();

        private void Start()
        {

            // Width scales with screen height, so width 2 at 1080 pixels gives 2.16. It is then
            // divided by the world x scale to offset the parent's scaling.
            var snappedWdith = width * Screen.height / 1000;
            _line = new VectorLine(gameObject.name, lines, material, snappedWdith / transform.lossyScale.x, LineType.Continuous, Joins.Weld);
            _line.SetColor(color);
            _line.Draw3D();

            _line.vectorObject.layer = gameObject.layer;
            var t = _line.vectorObject.transform;
            t.parent = transform;

            t.localScale = Vector3.one;
            var pos = t.localPosition;
            pos.z = lines[0].z;
            t.localPosition = pos;

            if (endCap == null) return;

            if (!_registeredCaps.Contains(endCap.name))
            {
                VectorLine.SetEndCap(endCap.name, EndCap.Back, endCap, endCap.mainTexture as Texture2D);
                _registeredCaps.Add(endCap.name);
            }
            _line.endCap = endCap.name;
        }

        private void OnDestroy()
        {
            // Remove returns true only when the name was in the list, so each registration is
            // unregistered at most once.
            if (endCap != null && _registeredCaps.Remove(endCap.name))
            {
                VectorLine.RemoveEndCap(endCap.name);
            }
        }
    }
}
