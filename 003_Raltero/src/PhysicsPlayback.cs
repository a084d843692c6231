using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Playback of a previously recorded set of keyframes.
/// </summary>

public class PhysicsPlayback : MonoBehaviour
{
	public int playOnStart = -1;
	public PhysicsRecordingData data;
	[HideInInspector] public float playbackTime;
	[HideInInspector] public float playbackEndTime;
	Vector3 mExtraRotation;
	[System.NonSerialized] public float lastZAngle;

	[HideInInspector] public new Transform transform;

	public bool IsPlaying { get { return playbackTime < playbackEndTime; } }

	public float synchedTime
	{
		// Shared clock, or Time.time when no time source is set, wrapped by startCycleTime so it
		// lines up with the track start times. Without data the period is float.MaxValue, so the
		// time passes through unwrapped.
		get { return MathUtil.Wrap0N(SynchronizedMover.defaultTimeSource != null ? SynchronizedMover.defaultTimeSource.time : Time.time, data ? data.startCycleTime : float.MaxValue); }
	}

	public event System.Action<int> onPlaybackKeyframe;

	public event System.Action<float> onResultKnown;

	public Vector3 extraRotation
	{
		get
		{
			return mExtraRotation;
		}
		set
		{
			value.x = MathUtil.Wrap0N(value.x, 360f);
			value.y = MathUtil.Wrap0N(value.y, 360f);
			value.z = MathUtil.Wrap0N(value.z, 360f);
			mExtraRotation = value;
			// While playing, SetState reapplies mExtraRotation every frame. When idle, it is
			// applied here on top of the last recorded Z angle so the change shows at once.
			if (!IsPlaying)
				transform.rotation = Quaternion.Euler(new Vector3(0, 0, lastZAngle)) * Quaternion.Euler(value);
		}
	}

	// If set to play on start, kick off
	
	void Start ()
	{
		if (playOnStart >= 0 && data && playOnStart < data.tracks.Length)
			PlayTrack(playOnStart);
	}

	
	public bool PlayTrack (int trackIndex)
	{
		if (trackIndex >= 0 && data)
		{
			StartCoroutine(DoPlayTrack(data.tracks[trackIndex]));
			return true;
		}
		return false;
	}

	// Drive the playback
	
	IEnumerator DoPlayTrack (PhysicsRecordingData.Track track)
	{
		// We probably have some rigidbodies that we spawned ourselves, which we don't want to interfere with our playback
		foreach (Rigidbody2D body in GetComponentsInChildren<Rigidbody2D>(true))
		{
			if (!body.isKinematic)
				body.isKinematic = true;
		}

		foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>(true))
		{
			if (!body.isKinematic)
				body.isKinematic = true;
		}
		
		// Play ball go!
		
		bool delayedKeyframeInvoke = false;
		bool resultUnknown = true;

		var lastKeyframeIndex = track.keyframes.Count - 1;
		if (lastKeyframeIndex >= 0)
		{
			// Playback starts from the current cycle time. kfA is a made-up keyframe at the ball's
			// present pose, so the first segment blends from where the ball is to the first
			// recorded keyframe.
			playbackTime = synchedTime;
			playbackEndTime = track.keyframes[lastKeyframeIndex].time;

			Vector3 startPos = transform.localPosition;
			// In keyframes, pos.z holds the Z rotation in degrees, not depth. SetState reads it
			// back as an angle.
			startPos.z = transform.eulerAngles.z;
			PhysicsRecordingData.Keyframe kfA = new PhysicsRecordingData.Keyframe()
			{
				pos = startPos,
				arc = Vector2.zero,
				time = playbackTime,
			};

			// Starting at -1 covers that made-up first segment, so onPlaybackKeyframe sees -1 for
			// it. The loop stops as soon as the component is disabled.
			for (int i = -1; i < lastKeyframeIndex && enabled; ++i)
			{
				// High profile moment
				
				if (onPlaybackKeyframe != null)
					onPlaybackKeyframe(i);

				var kfB = track.keyframes[i + 1];

				while (playbackTime <= kfB.time && enabled)
				{
					SetState(kfA, kfB, playbackTime);
					playbackTime += Time.deltaTime;

					// A slight problem with this approach is that onPlaybackKeyframe actions might get executed between
					// SetState and yield while sometimes it's executed during it due to yield timing and whatnot.
					// Thus there can be two different situations, some effects show up at time X and sometimes at X + Time.deltaTime.
					// Thus we must check if we really have run a yield before calling onResultKnow.
					if (resultUnknown && playbackTime >= track.resultKnownTime && delayedKeyframeInvoke)
					{
						resultUnknown = false;

						if (onResultKnown != null)
							onResultKnown(track.resultKnownTime);
					}
					
					yield return null;
					// Set only after a real yield, so onResultKnown cannot fire in the same frame
					// the segment started.
					delayedKeyframeInvoke = true;
				}
				kfA = kfB;
			}

			// Snap exactly onto the last recorded pose; per-frame stepping can stop short of it.
			if (enabled)
				SetState(track.keyframes[lastKeyframeIndex], track.keyframes[lastKeyframeIndex], 0);				
		}

		// Ensures at least one frame passes before the closing callbacks, even for an empty track.
		if (!delayedKeyframeInvoke)
			yield return null;

		// Finish up
		
		if (enabled && onPlaybackKeyframe != null)
			onPlaybackKeyframe(lastKeyframeIndex);

		// onResultKnown fires exactly once: either inside the loop or here.
		if (resultUnknown && onResultKnown != null)
			onResultKnown(track.resultKnownTime);

		playbackTime = playbackEndTime;
	}

	// Set state based on interpolation

	void SetState(PhysicsRecordingData.Keyframe a, PhysicsRecordingData.Keyframe b, float time)
	{
		// Equal times would divide by zero in the inverse lerp, so the midpoint 0.5 is used
		// instead.
		float length = a.time != b.time ? MathUtil.InverseLerpClamped(a.time, b.time, time) : 0.5f;
		var pos = a.GetInterpolated(b, length);

		var startPos = transform.localPosition;
		// Only x and y come from the recording. The existing local depth is kept.
		transform.localPosition = new Vector3(pos.x, pos.y, startPos.z);

		transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, pos.z)) * Quaternion.Euler(mExtraRotation);
		lastZAngle = pos.z;
	}

	public delegate bool Validator(int index);

	public bool WouldPlayTrackStartingNearCurrentTime(Validator validator)
	{
		return GetIndexOfTrackStartingNearTime(validator, synchedTime) >= 0 && data;
	}

	public bool PlayTrackStartingNearCurrentTime(Validator validator)
	{
		return PlayTrack(GetIndexOfTrackStartingNearTime(validator, synchedTime));
	}
	
	/// <summary>
	/// Returns an index into data.tracks, not into the sorted copy, or -1 if none passes. Every
	/// track needs at least one keyframe.
	/// </summary>
	public int GetIndexOfTrackStartingNearTime(Validator validator, float baseTime)
	{
		if (data && data.tracks != null)
		{
			// Sort the tracks by starting time proximity
			var tracks = (PhysicsRecordingData.Track[])data.tracks.Clone();
			System.Array.Sort(tracks, (PhysicsRecordingData.Track a, PhysicsRecordingData.Track b) =>
				{
					// Distance is measured around the cycle, so a track starting just after the
					// wrap counts as near a time just before it.
					var distA = MathUtil.DistWrapped0N(a.keyframes[0].time, baseTime, data.startCycleTime);
					var distB = MathUtil.DistWrapped0N(b.keyframes[0].time, baseTime, data.startCycleTime);
					return distA.CompareTo(distB);
				});
			
			// Try getting a validated track, first the one with the closest starting time, then on for each track until we get one that's valid
			for (int i = 0, count = tracks.Length; i < count; ++i)
			{
				var track = tracks[i];
				// A null validator accepts the closest track.
				if (validator == null || validator(track.resultIndex))
					return System.Array.IndexOf(data.tracks, track);
			}
		}
		return -1;
	}
}
