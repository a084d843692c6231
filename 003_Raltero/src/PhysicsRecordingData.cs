using UnityEngine;
using System.Collections.Generic;

public class PhysicsRecordingData : ScriptableObject
{
	[System.Serializable]
	public class Track
	{
		public float resultKnownTime = 0f;
		public int resultIndex = -1;
		public List<Keyframe> keyframes = new List<Keyframe>();
	}

	[System.Serializable]
	public class Keyframe
	{
		public float time;
		public Vector3 pos;
		public Vector2 arc;

		public Vector3 GetInterpolated(Keyframe next, float factor)
		{
			// factor*(1-factor) is 0 at both ends and 0.25 at the middle. An arc of (1,2)
			// therefore bends the midpoint by (0.25,0.5), while the endpoints are still hit
			// exactly. The arc adds nothing to z, the angle.
			return MathUtil.Lerp(pos, next.pos, factor) + (Vector3)arc * (factor * (1f - factor));
		}
	}

	// List of recorded tracks

	public Track[] tracks;

	// Cycle time linking the track timestamps

	public float startCycleTime;

    // Delta time for the two fixed updates in FixedUpdate() (recording code) that UnityEngine.Physics2D.Simulate() is called with
    // Must be manually set after creating reocrding (including test physics from the reocrder)

    public float simulationDeltaTime;
}
