/*
 * Holds the race scene's references plus npcCount, the number of NPC movements still running,
 * which RaceGameMediator increments and decrements.
 */
using UnityEngine;

namespace com.norvedor.videobingo.meta.race
{
	public class RaceGameView : VBSceneView
	{
		public RaceLevelRewardView rewardDialog;

		public GameObject levelLoadScreenObject;

		public int npcCount = 0;
		public GameObject content;

		public override bool InitView ()
		{
			base.InitView ();
			return true;
		}

		public override void Cleanup ()
		{
			base.Cleanup ();
		}
	}
}
