using UnityEngine;

namespace JackpotBoogie
{
	public static class TransformUtils
	{
		/// <summary>
		/// Moves the transform along its local Y only; local X and Z stay as they are.
		/// </summary>
		public static void SetLocalPositionY(this Transform transform, float y)
		{
			Vector3 position = transform.localPosition;
			position.y = y;
			transform.localPosition = position;
		}
	}
}
