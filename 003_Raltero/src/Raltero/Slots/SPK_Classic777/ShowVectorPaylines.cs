/*
 * Draws one payline as a Vectrosity line through its points, parented under this object, with an
 * optional end cap that is registered once per cap name.
 */
using Vectrosity;
using UnityEngine;
using System.Collections.Generic;
using Raltero.Slots.SPK_Classic777.Helpers;

namespace Raltero.Slots.SPK_Classic777
{
	public class ShowVectorPaylines : MonoBehaviour
	{
		public string lineNumber;
		public Vector3[] lines = new Vector3[5];
		public float width = 1.0f;
		public Color color = Color.white;
		public Material material;
		public Material endCap;
		VectorLine _line;

		/// <summary>
		/// Shared by all instances, so each end cap name is set on VectorLine once. OnDestroy
		/// removes the cap when it takes the name out of this list.
		/// </summary>
		static List<string> _registeredCaps = new List<string>();

		void Start () 
		{
			// Width scales with screen height and is then divided by the object's x scale. For
			// example, width 1 on a 1080 px screen with scale 2 gives 1.08 / 2 = 0.54.
			float adjustedWidth = width * Screen.height / 1000;
		
			_line = new VectorLine (gameObject.name, lines, material, adjustedWidth / transform.lossyScale.x, LineType.Continuous, Joins.Weld);
			Transform lineTransform = _line.vectorObject.transform;
			_line.SetColor (color);
			_line.Draw3D ();
			_line.vectorObject.layer = gameObject.layer;
			lineTransform.parent = transform;
			lineTransform.localScale = Vector3.one;
			lineTransform.localPosition = lineTransform.localPosition.WithZ(lines[0].z);

			if (endCap == null)
				return;
			
			if (!_registeredCaps.Contains(endCap.name))
			{
				
				VectorLine.SetEndCap (endCap.name, EndCap.Back, endCap, endCap.mainTexture as Texture2D);
				_registeredCaps.Add(endCap.name);
			}
			_line.endCap = endCap.name;

		}

		void OnDestroy()
		{
			if (endCap != null && _registeredCaps.Remove(endCap.name))
			{
				VectorLine.RemoveEndCap(endCap.name);

			}
		}
	}
}
