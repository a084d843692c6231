/*
 * Declares the shooter's signal types. Each generic argument list gives the payload a listener
 * receives, such as a spawn id and a bool for KillZombie, or a click and a damage value for
 * PlayZombieHitAnimation.
 */
using com.norvedor.videobingo.zenject;
using UnityEngine;
using FrameLib;

namespace com.norvedor.videobingo.meta.shooter 
{
	public class OnLevelReady : Signal{}
	public class OnLevelComplete: Signal{}
	public class PumpkinShot: Signal<SpawnId>{}	
	public class OnPumpkinShotComplete: Signal{}
	public class SpawnZombie: Signal<ZombieOnStage>{}
	public class KillZombie: Signal<SpawnId, bool>{}
	public class UpdateZombieHealth: Signal<SpawnId, int>{}
	public class OnZombieClick : Signal<ClickData>{}
	public class PlayZombieHitAnimation : Signal<ClickData, int>{}
	public class PlayMissAnimation : Signal<ClickData>{}
	public class PlayOutofAmmoAnimation : Signal{}
	public class PlayKillStreakAnimation : Signal<string>{}
}
