/*
 * Moves its object through a list of points at constant speed, using one linear iTween leg per
 * segment, then removes itself.
 */
using UnityEngine;

namespace Raltero.Slots.SPK_Classic777
{
	public class LinearPathMover : MonoBehaviour
	{
		Vector3[] path;
		float speed;
		bool isLocal;

		int index;

		/// <summary>
		/// Snaps the object to path[0]. Each leg's oncomplete then calls MotionStep by name. Once
		/// index passes the last point, only this component is destroyed and the object stays.
		/// </summary>
		public void StartMotion (Vector3[] points, float unitsPerSecond, bool inLocalSpace)
		{
			path = points;
			speed = unitsPerSecond;
			isLocal = inLocalSpace;

			index = 1;

			if (isLocal)
			{
				transform.localPosition = path [0];
			} 
			else
			{
				transform.position = path [0];
			}

			MotionStep ();
		}

		void MotionStep ()
		{
			if (index >= path.Length)
			{
				Destroy (this);
				return;
			}

			iTween.MoveTo( 
				gameObject, 
				iTween.Hash("position", path[index], "speed", speed, "islocal", isLocal, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MotionStep")
			);

			index++;
		}

	}
}
