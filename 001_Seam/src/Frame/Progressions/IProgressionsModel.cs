/*
 * Progressions keyed by string id, with a loaded flag and events for update, level up with
 * rewards, level down and max level. SetProgression also takes a fromContribution flag and a
 * rewards list.
 */
using System;
using System.Collections.Generic;
using Frame.Rewards;

namespace Frame.Progressions
{
	public interface IProgressionsModel
	{
		bool ProgressionsLoaded { get; }
		event Action<String> ProgressionUpdated;
		event Action<String, List<RewardModel>> ProgressionLevelUp;
		event Action<String> ProgressionLevelDown;
		event Action<String> MaxLevelReached;

		void SetProgression(String id, Progression progress, Boolean fromContribution, List<RewardModel> rewards);
		Progression GetProgression(String id);
	}
}
