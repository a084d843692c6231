/*
 * Keeps every enabled locator in a shared static list and, for a type prefix, returns the one
 * nearest its camera that is still in front of it. OnEnable adds entries, and OnDisable removes
 * them and sets the list to null when it empties. OnValidate supplies a missing source and a
 * camera that renders the source's layer.
 */
using UnityEngine;
using System.Collections.Generic;
using Stm.V1_1;

namespace GlobalHud
{
	public class HudSourceLocator : MonoBehaviour
	{
		public string type = "tokens";

		public Transform source;
		public Vector3 offset;
		public Camera camera;

		public Vector3 ViewPosition { get { return camera.WorldToViewportPoint( source.TransformPoint( offset ) ); } }

		static List<HudSourceLocator> locators;

		public static HudSourceLocator GetLocator( string type )
		{
			if(type == null)
				type = "";
			
			Vector3 position = new Vector3( 0f, 0f, float.MaxValue );

			int locatorsCount = locators == null ? 0 : locators.Count;
			HudSourceLocator result = null;
			for(int i = 0; i < locatorsCount; ++i)
			{
				var loc = locators[i];
				// Matching is a case-insensitive prefix test, so a null or empty type accepts
				// every locator.
				if(loc && loc.camera && loc.type.StartsWith( type, System.StringComparison.OrdinalIgnoreCase ))
				{
					var p = loc.ViewPosition;
					// Viewport z is the distance from the camera, so points closer than the near
					// clip plane or behind the camera are skipped.
					if(p.z < position.z && p.z >= loc.camera.nearClipPlane)
					{
						position = p;
						result = loc;
					}
				}
			}
			return result;
		}

		public static Vector2? GetViewPosition( string type )
		{
			var loc = GetLocator( type );
			if(loc)
				return loc.ViewPosition;
			else return null;
		}

		void OnValidate()
		{
			if(!source)
				source = transform;

			if(!camera || (camera.cullingMask & (1 << source.gameObject.layer)) == 0)
				camera = SceneHelper.GetMainCamera( source.gameObject.layer, true );
		}

		void Reset()
		{
			OnValidate();
		}

		void OnEnable()
		{
			OnValidate();
			if(locators == null)
				locators = new List<HudSourceLocator>( 1 );
			locators.Add( this );
		}

		void OnDisable()
		{
			if(locators != null)
			{
				locators.Remove( this );
				if(locators.Count == 0)
					locators = null;
			}
		}
	}
}
