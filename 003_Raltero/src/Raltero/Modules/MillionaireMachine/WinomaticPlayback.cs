using UnityEngine;
using System.Collections.Generic;

namespace Raltero.Modules.MillionaireMachine
{
	public class WinomaticPlayback : MonoBehaviour
	{
		[System.Serializable]
		public class Chance
		{
			public float chance;           // Use the Chance for this game.
			public int rewardIndex;     // What does the Chance represent for this game?
			public bool autoNormalize;  // Should this be considered when normalizing all chances.
		}

		public PhysicsPlayback ball;
		public bool playOnStart;

		public int rigged = -1;         // Temp option for testing. Rig outcome

		public Chance[] chances;

		// -----------------------------
		private int curResultIndex = -1;    
		private float lastKeyframeTime;
		private Vector3 extraAngleSpeed;

		public float spinSpeed = 202.5f;

		private bool slowingDown;

		[System.NonSerialized]
		public List<WinomaticMiniGame.BumperHead> bumperHeads;

		[System.NonSerialized]
		private Material origBumperHeadMat, altBumperHeadMat;
		
		private Color litBumperColor = new Color( 1.0f, 0.95f, 0.6f);		// NOTE: Hardcoded for now.
		private float lightBumperDistSq = 0.26f * 0.26f;					// NOTE: Hardcoded for now.

		// -----------------------------
		public event System.Action<int,float> onResultIndexHit;


		public int PredictResult()
		{
			if (rigged >= 0)
				return PredictPredetermined(rigged);

			float total = 0;
			foreach (Chance c in chances) total += c.chance;

			// Draws r in [0, total) and walks the cumulative sums, so each entry wins in
			// proportion to its weight. With weights 0.3, 0.25 and 0.35, r = 0.6 lands on the
			// third entry. An entry whose weight is zero never wins because r < total cannot newly
			// become true at it.
			float r = Random.Range(0, total);
			total = 0;
			foreach (Chance c in chances)
			{
				total += c.chance;
				// If the drawn entry has no usable track, later entries are tried in order, since
				// r < total stays true for all of them. Entries before the drawn one are never
				// retried.
				if (r < total && PredictWithSelectedChance(c))
					return c.rewardIndex;
			}
			// Reached when chances is empty, all weights are zero, or no entry from the drawn one
			// onward has a track.
			return -1;
		}

		public int Play()
		{
			if (rigged >= 0)
				return PlayPredetermined(rigged);

			float total = 0;
			foreach (Chance c in chances) total += c.chance;

			float r = Random.Range(0, total);
			total = 0;
			foreach (Chance c in chances)
			{
				total += c.chance;
				if (r < total && PlayWithSelectedChance(c))
					return c.rewardIndex;
			}
			return -1;	// Happens before chances setup, as well as when at max JP 
		}

		public int PredictPredetermined(int rewardIndex)
		{
			// A rig set on the component overrides the requested reward index.
			if (rigged >= 0)
				rewardIndex = rigged;

			// Sort from least to most distant from wanted rewardIndex 
			System.Array.Sort(chances, (a, b) => MathUtil.Dist(a.rewardIndex, rewardIndex).CompareTo(MathUtil.Dist(b.rewardIndex, rewardIndex)));

			foreach (Chance c in chances)
			{
				if (PredictWithSelectedChance(c))
					return c.rewardIndex;
			}
			return -1;
		}

		public int PlayPredetermined(int rewardIndex)
		{
			if (rigged >= 0)
				rewardIndex = rigged;

			// Sort from least to most distant from wanted rewardIndex 
			System.Array.Sort(chances, (a, b) => MathUtil.Dist(a.rewardIndex, rewardIndex).CompareTo(MathUtil.Dist(b.rewardIndex, rewardIndex)));

			foreach (Chance c in chances)
			{
				if (PlayWithSelectedChance(c))
					return c.rewardIndex;
			}
			return -1;
		}

		public void Stop()
		{
			if (ball)
			{
				ball.enabled = false;

				// Restore things we borked
				ResetExtraRotationSpeed();
				ResetPegColors();
			}
		}

		public void SetChances(float[] newChances)
		{
			float total = 0;
			foreach (float c in newChances) total += c;

			if (total <= 0) 
				return;
			
			// Weights are looked up by each entry's rewardIndex, not by array position. When the
			// new weights sum to zero or less, the old weights stay untouched.
			foreach (Chance c in chances)
			{
				if(c.rewardIndex >= 0 && c.rewardIndex < newChances.Length)
					c.chance = newChances[c.rewardIndex];
				else
					c.chance = 0; // For back compat with 1st build
			}
		}

		// ---------------------------------------
		private bool PredictWithSelectedChance(Chance chance)
		{
			if (ball)
			{
				ball.enabled = true;

				ResetExtraRotationSpeed();
				ResetPegColors();

				// Try to play a track with both requested rewardIndex and have it be near the current time
				if (ball.WouldPlayTrackStartingNearCurrentTime(i => chance.rewardIndex == i))
				{
					ball.enabled = false;
					return true;
				}

				// Couldnt get it, spin off screen.
				ball.enabled = false;
			}
			return false;
		}


		private bool PlayWithSelectedChance(Chance chance)
		{
			if (ball)
			{
				ball.enabled = true;

				ResetExtraRotationSpeed();
				ResetPegColors();				

				// Try to play a track with both requested rewardIndex and have it be near the current time
				if (ball.PlayTrackStartingNearCurrentTime(i => chance.rewardIndex == i))
				{
					curResultIndex = chance.rewardIndex;
					lastKeyframeTime = ball.synchedTime;

					// Removing the handler before adding it keeps repeated plays from subscribing
					// OnKeyframe twice.
					ball.onPlaybackKeyframe -= OnKeyframe;
					ball.onPlaybackKeyframe += OnKeyframe;

					// Removed before adding as well. OnResultKnown unsubscribes it once the result
					// arrives.
					ball.onResultKnown -= OnResultKnown;
					ball.onResultKnown += OnResultKnown;
					return true;
				}
			}
			return false;
		}

		// Used to adjust ball spin when hitting chips on the field
		private void ResetExtraRotationSpeed()
		{
			extraAngleSpeed = Vector3.zero;
			extraAngleSpeed.y = -spinSpeed;

			slowingDown = false;

			if( ball )
			{
				// Resets the baseline the ball's recorded z angle is played back from.
				ball.lastZAngle = 0;		// No need to baseline on every play, and probably shouldnt to keep things consistent
			}
		}

		// Similar to above, FX v0 added hacky impl to color bumpers that get near
		private void ResetPegColors()
		{
			if( bumperHeads != null)
			{
				int size = bumperHeads.Count;
				for( int i = 0; i < size; ++i)
				{
					Renderer r = bumperHeads[i].r;
					// Only bumpers showing the shared lit material are reverted. All others keep
					// their own material.
					if(r && r.sharedMaterial == altBumperHeadMat)
					{
						r.sharedMaterial = origBumperHeadMat;
					}
				}
			}
		}

		// -------------------------------------
		void Start()
		{
			// Readjust ballworld bumper spin speeds when testing in editor
			ResetExtraRotationSpeed();

			if (playOnStart)
				Play();
		}

		public void OnResultKnown(float time)
		{
			if (ball)
			{
				ball.onPlaybackKeyframe -= OnKeyframe;
				ball.onResultKnown -= OnResultKnown;
			}

			if (onResultIndexHit != null)
				onResultIndexHit(curResultIndex, time);

			// Stop adding on any ball collisions to let things come to a smooth stop
			slowingDown = true;
		}

		public void OnKeyframe(int i)
		{
			if (!ball || !ball.data)
				return;

			float curTime = ball.synchedTime;

			// Some sort of physics impulse happened to throw the ball off its path
			if ((i > 0) && (curTime > lastKeyframeTime + (ball.data.simulationDeltaTime * 1.5f)))
			{
				OnChipCollisionBeforeReachingEnd();
			}
			lastKeyframeTime = curTime;
		}

		void OnDestroy()
		{
			// Only the lit copy was created here. The original material belongs to the renderers
			// and is only released by dropping the reference.
			Object.Destroy(altBumperHeadMat);
			altBumperHeadMat = null;
			origBumperHeadMat = null;

			if (ball)
			{
				ball.onPlaybackKeyframe -= OnKeyframe;
				ball.onResultKnown -= OnResultKnown;
			}
		}

		// =============== Minigame FX

		private void OnChipCollisionBeforeReachingEnd()
		{
			// FX v0 : Just a quick and dirty impl. SFX & huge bumper head color.
			Jukebox.Inst.PlaySFX("sfx_click", Random.Range(1.45f, 1.5f));

			// More weight for centric extra'get' boost for coming off center bumper/wall 
			float centerVal = Random.value;
			float sign = (Random.value < 0.5f) ? 1.0f : -1.0f;
			// Since 1 − v² is biased toward 1, the spin tends to be near full speed. For example,
			// v = 0.5 gives 0.75 × spinSpeed, in a random direction.
			extraAngleSpeed = new Vector3(0.0f, (1.0f - centerVal * centerVal) * sign * spinSpeed, 0.0f );

			if (bumperHeads != null)
			{
				Vector3 ballPos = ball.transform.position;

				int size = bumperHeads.Count;
				for (int i = 0; i < size; ++i)
				{
					WinomaticMiniGame.BumperHead bump = bumperHeads[i];
					float distSq = (ballPos - bump.pos).sqrMagnitude;
					// Lights bumpers within 0.26 units of the ball. Squared distances are compared
					// to avoid a square root.
					if (distSq < lightBumperDistSq)
					{
						Renderer r = bump.r;
						if (r)
						{
							Material mat = r.sharedMaterial;
							if (mat != altBumperHeadMat)
							{
								// NOTE: This impl cheates when its only the head model thats supposed to be lit.
								if (!altBumperHeadMat)
								{
									origBumperHeadMat = mat;
									altBumperHeadMat = Object.Instantiate(mat) as Material;
									altBumperHeadMat.mainTexture = null;
									altBumperHeadMat.color = litBumperColor;

								}

								r.sharedMaterial = altBumperHeadMat;
							}
						}
					}
				}
			}
		}

		void Update()
		{
			if (slowingDown && extraAngleSpeed.sqrMagnitude > 0.000001f)
				extraAngleSpeed = Easer.Towards(extraAngleSpeed, Vector3.zero, 0.9f);

			if (ball)
			{
				// Because in the ball we play back zAngle from where the ball actually was
				ball.extraRotation += extraAngleSpeed * Time.deltaTime;
			}
		}
	}
}
