/*
 * Exposes the current level of one named progression and maps it to a machine config from a fixed
 * ten-entry table. Each level, max-level and progress property asks the progressions model again
 * on every read, so values follow the progression without any refresh call. Callers set
 * JustLeveledUp after a level change, which makes PreviousArtTier report the tier of the level
 * below.
 */
using System;
using System.Globalization;
using Frame.Data;
using Frame.Managers;
using Frame.Progressions;

namespace Raltero.Modules.MillionaireMachine
{
	public class MillionaireMachineModel : IMillionaireMachineModel
	{
		/// <summary>
		/// Level is 1-based, so level 1 reads index 0; for example, level 3 selects the third
		/// entry, whose first reward is 5000.
		/// </summary>
		public MillionaireMachineConfig CurrentMachineConfig => _machineConfigs[MachineLevel - 1];
		/// <summary>
		/// Reads the entry one below the current level; PreviousArtTier reads it only while
		/// JustLeveledUp is true.
		/// </summary>
		public MillionaireMachineConfig PreviousMachineConfig => _machineConfigs[MachineLevel - 2];
		/// <summary>
		/// Falls back to level 1 when the progressions model returns null for this progression
		/// name.
		/// </summary>
		public int    MachineLevel   => _progressionModel.GetProgression(_mmProgression)?.Level ?? 1;
		public bool   HasReachedMaxLevel  => _progressionModel.GetProgression(_mmProgression)?.IsLast ?? false;
		/// <summary>
		/// Appends the level number to the prefix given to the constructor, so level 4 ends the key
		/// with "4".
		/// </summary>
		public string MMFTUENotificationKey => _mmLevelUpPrefix + MachineLevel;
		public string MedallionPrefabName { get; }

		public float LevelProgress {
			get{
				Progression progression = _progressionModel.GetProgression(_mmProgression);
				// Percentage is a string, parsed with the invariant culture so "42.5" reads the
				// same under any device locale; a non-numeric string makes float.Parse throw.
				float output = progression != null ? float.Parse(progression.Percentage, CultureInfo.InvariantCulture) : 0f;
				
				// Scales the percentage to a fraction: "42.5" gives 0.425, and a missing
				// progression gives 0.
				return output / 100;
			}
		}

		/// <summary>
		/// Index i of Chances is the weight for index i of Rewards. In every entry the first five
		/// chances sum to 1.0, and the sixth slot, with reward -1, adds 0 at level 1 and 0.0000143
		/// at every other level.
		/// </summary>
		private MillionaireMachineConfig[] _machineConfigs = new MillionaireMachineConfig[]
		{
			new MillionaireMachineConfig
			{
				// Several consecutive levels share one ArtTier, so the tier rises only from 1 to 5
				// across the ten levels.
				ArtTier = 1,
				Rewards = new[]
				{
					2000,
					500,
					1000,
					100,
					10000,
					-1
				},
				Chances = new []
				{
					0.3f,       // 30% 
					0.25f,      // 25%
					0.35f,      // 35%
					0.05f,       // 5%
					0.05f,       // 5% 
					0f       
				}
			},
			new MillionaireMachineConfig
			{
				ArtTier = 2,
				Rewards = new[]
				{
					2000,
					500,
					1000,
					100,
					10000,
					-1
				},
				Chances = new []
				{
					0.3f,       // 30.00000%
					0.25f,      // 25.00000%
					0.35f,      // 35.00000%
					0.05f,      //  5.00000%
					0.05f,      //  5.00000% 
					0.0000143f  //  0.00143%
				}
			},
			
			new MillionaireMachineConfig
			{
				ArtTier = 2,
				Rewards = new[]
				{
					5000,
					1000,
					2000,
					200,
					20000,
					-1
				},
				Chances = new []
				{
					0.26f,      // 26.00000%
					0.25f,      // 25.00000%
					0.28f,      // 28.00000%
					0.15f,      // 15.00000%
					0.06f,      //  6.00000%
					0.0000143f  //  0.00143%
				}
			},

			new MillionaireMachineConfig
			{
				ArtTier = 3,
				Rewards = new[]
				{
					5000,
					1000,
					2000,
					500,
					20000,
					-1
				},
				Chances = new []
				{
					0.26f,      // 26.00000%
					0.25f,      // 25.00000%
					0.28f,      // 28.00000%
					0.15f,      // 15.00000%
					0.06f,      //  6.00000%
					0.0000143f  //  0.00143%
				}
			},

			new MillionaireMachineConfig
			{
				ArtTier = 3,
				Rewards = new[]
				{
					5000,
					1500,
					2000,
					500,
					20000,
					-1
				},
				Chances = new []
				{
					0.26f,      // 26.00000%
					0.25f,      // 25.00000%
					0.28f,      // 28.00000%
					0.15f,      // 15.00000%
					0.06f,      //  6.00000%
					0.0000143f  //  0.00143%
				}
			},

			new MillionaireMachineConfig
			{
				ArtTier = 3,
				Rewards = new[]
				{
					5000,
					1500,
					3000,
					500,
					20000,
					-1
				},
				Chances = new []
				{
					0.26f,      // 26.00000%
					0.25f,      // 25.00000%
					0.28f,      // 28.00000%
					0.15f,      // 15.00000%
					0.06f,      //  6.00000%
					0.0000143f  //  0.00143%
				}
			},

			new MillionaireMachineConfig
			{
				ArtTier = 3,
				Rewards = new[]
				{
					8000,
					1500,
					3000,
					500,
					20000,
					-1
				},
				Chances = new []
				{
					0.26f,      // 26.00000%
					0.25f,      // 25.00000%
					0.28f,      // 28.00000%
					0.15f,      // 15.00000%
					0.06f,      //  6.00000%
					0.0000143f  //  0.00143%
				}
			},

			new MillionaireMachineConfig
			{
				ArtTier = 4,
				Rewards = new[]
				{
					10000,
					2000,
					5000,
					1000,
					100000,
					-1
				},
				Chances = new []
				{
					0.27f,      // 27.00000% 
					0.25f,      // 25.00000% 
					0.29f,      // 29.00000% 
					0.15f,      // 15.00000% 
					0.04f,      // 4.000000% 
					0.0000143f  // 0.00143% 
				}
			},

			new MillionaireMachineConfig
			{
				ArtTier = 4,
				Rewards = new[]
				{
					10000,
					2000,
					5000,
					1500,
					100000,
					-1
				},
				Chances = new []
				{
					0.27f,      // 27.00000%
					0.25f,      // 25.00000%
					0.28f,      // 28.00000%
					0.15f,      // 15.00000%
					0.05f,      //  5.00000% 
					0.0000143f  //  0.00143% 
				}
			},

			new MillionaireMachineConfig
			{
				ArtTier = 5,
				Rewards = new[]
				{
					10000,
					3000,
					5000,
					1500,
					100000,
					-1
				},
				Chances = new []
				{
					0.27f,      // 27.00000%
					0.25f,      // 25.00000%
					0.28f,      // 28.00000%
					0.15f,      // 15.00000%
					0.05f,      //  5.00000% 
					0.0000143f  //  0.00143% 
				}
			}
		};
		
		/// <summary>
		/// Plain stored values with no logic in this class; other code writes and reads them.
		/// </summary>
		public string LastJackpotWinner { get; set; }
		public long LastJackpotReward { get; set; }
		public DateTime LastJackpotWinTime { get; set; }


		/// <summary>
		/// Set by callers; no code here clears it, so PreviousArtTier keeps reporting the lower
		/// level until a caller resets it.
		/// </summary>
		public bool JustLeveledUp { get; set; }

		public int PreviousArtTier
		{
			get
			{
				// For example, after moving from level 7 (tier 3) to level 8 (tier 4), this
				// returns 3 until the flag is cleared.
				if (JustLeveledUp) return PreviousMachineConfig.ArtTier;
				
				return CurrentMachineConfig.ArtTier;
			}
		}

		private readonly string _mmProgression;
		private readonly string _mmLevelUpPrefix;

		private IProgressionsModel _progressionModel;

		/// <summary>
		/// Stores only the progression name and model; no level or progress is cached, so the table
		/// lookup always follows the model's current state.
		/// </summary>
		public MillionaireMachineModel(string progressionName, string mmLevelUPPrefix, string medallionPrefabName, IProgressionsModel progressionModel)
		{
			_mmProgression 	   = progressionName;
			_progressionModel  = progressionModel;
			_mmLevelUpPrefix   = mmLevelUPPrefix;
			MedallionPrefabName = medallionPrefabName;
		}
	}
}
