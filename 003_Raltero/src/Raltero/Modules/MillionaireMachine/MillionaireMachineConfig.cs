/*
 * Serializable plain data: an art tier, integer rewards and float chances.
 */
namespace Raltero.Modules.MillionaireMachine {
	[System.Serializable]
	public class MillionaireMachineConfig {
		public int ArtTier;
		public int[] Rewards;
		public float[] Chances;
	}
}
