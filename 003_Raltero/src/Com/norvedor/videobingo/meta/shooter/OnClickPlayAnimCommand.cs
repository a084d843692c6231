/*
 * Turns a player's click into at most one of three signals. Out of ammo is sent when no
 * collectibles remain, a miss when the click has no spawn id, and a hit with a damage value when
 * the click targets a zombie on stage. A spawn id with no matching stage zombie sends nothing.
 */
using Zenject;
using FrameLib.Utilities;

using com.norvedor.videobingo.meta.shooter;

namespace com.norvedor.videobingo.meta.shooter
{
    public class OnClickPlayAnimCommand : VBCommand
    {
        [Inject]
        public ClickData clickData { get; set; }

        [Inject]
        public CollectionsModel collectionsModel { get; set; }

        [Inject]
        public MetagameZombieModel metaGameModel { get; set; }

        [Inject]
        public PlayZombieHitAnimation onZombieHitSignal { get; set; }

        [Inject]
        public PlayMissAnimation onZombieMissSignal { get; set; }

        [Inject]
        public PlayOutofAmmoAnimation onOutOfAmmoSignal { get; set; }

       
        public override void Execute()
        {
            base.Execute();

            // A collectible count of at least one is required before any hit or miss signal.
            if (collectionsModel.GetCollectiblesCount () >= 1) {
                if (clickData.spawnId != null) {

                    ZombieOnStage zombieOnStage = metaGameModel.GetZombieOnStage (clickData.spawnId);
                    if (zombieOnStage != null) {

                        ZombieData zombieData = metaGameModel.GetZombieOfType (zombieOnStage.type);

                        //If zombie health is 1, kill damage, else hit damage
                        int damageValue = zombieOnStage.health == 1 ? zombieData.awardPoint : MetagameShooterConstants.DAMAGE_HIT;
                        onZombieHitSignal.Dispatch (clickData, damageValue);
                    }
                } else {
                    onZombieMissSignal.Dispatch (clickData);
                }
            } else {
                onOutOfAmmoSignal.Dispatch();
            }
        }
    }
}
