/*
 * Moves an object back and forth along local x and y and swings its z angle, each axis driven by a
 * wave of the current time. Awake records the start local position and angles, and LateUpdate
 * offsets from them each time, so offsets don't build up. Time comes from this object's own
 * source, else the static default source, which PhysicsPlayback also reads, else Time.time, so
 * movers on one source stay in step.
 */
using UnityEngine;

public class SynchronizedMover : MonoBehaviour
{
	public static ISynchronizedTimeSource defaultTimeSource;

	public ISynchronizedTimeSource timeSource;
	
	public Vector3 amplitude;

	public Vector3 cycle;

	public Vector3 phase;

	public Vector3 smoothness;

	public Transform movementZoneHint;

	private Transform transform;

	private Vector3 startPosition;

	private Vector3 startRotation;

	private float prevTime = float.MinValue;

	private void Awake()
	{
		transform = base.transform;
		startPosition = transform.localPosition;
		startRotation = transform.localEulerAngles;
	}

	public void LateUpdate()
	{
		float time = timeSource != null ? timeSource.time : defaultTimeSource != null ? defaultTimeSource.time : Time.time;

		// Skips the work when the time value hasn't changed since the last run.
		if (prevTime != time)
		{
			prevTime = time;

			bool xzMovement = cycle.x != 0;
			bool yzMovement = cycle.y != 0;
			bool zAngle = cycle.z != 0;
			if (xzMovement || yzMovement)
			{
				// A cycle of 0 turns an axis off and also avoids dividing by it. Phase is added to
				// time before scaling, so it shifts the wave in seconds: with cycle 4 and phase 1,
				// at time 1 the angle is π, half a cycle in.
				var offsetX = xzMovement ? amplitude.x * AngleToOffsetFactor((phase.x + time) * (Mathf.PI * 2 / cycle.x), smoothness.x) : 0;
				var offsetY = yzMovement ? amplitude.y * AngleToOffsetFactor((phase.y + time) * (Mathf.PI * 2 / cycle.y), smoothness.y) : 0;
				Vector3 vector = new Vector3(startPosition.x + offsetX, startPosition.y + offsetY, startPosition.z);
				transform.localPosition = vector;
			}

			if (zAngle)
			{
				var rotation = amplitude.z * AngleToOffsetFactor((phase.z + time) * (Mathf.PI * 2 / cycle.z), smoothness.z);
				Vector3 vector = new Vector3(startRotation.x, startRotation.y, startRotation.z + rotation);
				transform.localEulerAngles = vector;
			}
		}
	}

	private float AngleToOffsetFactor(float angle, float smoothness)
	{
		// Sine offset

		var sine = smoothness == 0 ? 0 : Mathf.Sin(angle);

		// Triangle offset

		float tri;

		// Smoothness 0 or 1 skips computing the wave that would get no weight. The folding below
		// maps raw values like this: 0.5 stays 0.5, 2.5 becomes -0.5, and 3.5 becomes -0.5.
		if (smoothness == 1)
			tri = 0;
		else
		{
			// Calculate triangle wave by using 0-1-0 values

			tri = MathUtil.Wrap0N(angle, Mathf.PI * 2) * (1f / (Mathf.PI / 2));

			// Convert to 0-1-0-(-1)-0 values following angle

			if (tri > 3f)
				tri -= 4f;
			else if (tri > 1f)
				tri = 2f - tri;
		}

		// Interpolate between triangle and sine wave with smoothness as factor
		// Smoothness 0 = triangle wave
		// Smoothness 1 = sine wave

		return MathUtil.Lerp(tri, sine, smoothness);
	}
}
