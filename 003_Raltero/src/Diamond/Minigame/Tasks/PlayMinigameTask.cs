/*
 * Sequence task that instantiates the configured minigame prefab through the injector and stays
 * running until the minigame raises its completed event. Complete destroys the instance and clears
 * the reference before the base completion runs, so a repeated Complete skips the destroy.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Diamond.Minigame.Tasks
{
    [SPKTask("DiamondRoyale.PlayMinigame")]
    public class PlayMinigameTask : AbstractTask
    {
        private IInstantiator instantiator;
        private MinigameConfig config;
        private MinigameControlller minigame;

        public PlayMinigameTask(IInstantiator instantiator, MinigameConfig config)
        {
            this.instantiator = instantiator;
            this.config = config;
        }

        public override void Execute()
        {
            minigame = instantiator.InstantiatePrefab(config.minigamePrefab).GetComponent<MinigameControlller>();
            minigame.OnMinigameCompleted += Complete;
        }

        protected override void Complete()
        {
            if (minigame != null)
            {
                UnityEngine.GameObject.Destroy(minigame.gameObject);
                minigame = null;
            }

            base.Complete();
        }
    }
}
