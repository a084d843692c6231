/*
 * Forwards each feature call from the sequence tasks to the scatter view, which assigns itself to
 * View when it is injected. Only Start checks View for null. Every other method needs the view to
 * be injected first, or it throws a NullReferenceException.
 */
using Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.Framework.StateSwitchManager;
using Raltero.Modules.Games;
using Raltero.Slots.Audio;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public class MMMagicScatterPresenter : IMMMagicScatterPresenter
    {

        public MMMagicScatterView View { get; set; }

        public  void Cleanup()
        {
            View.CleanUp();
        }

        public void Start()
        {
            // With no view registered, Start does nothing instead of throwing.
            if (View != null){
                View.IntializeMagicScatterFeature();
            }
        }

        public  void CollectCoins()
        {
            View.RunCollectionEffect();
        }

        public void UpdatePrize()
        {
            View.UpdateSymbolPrize();
        }

        public void DoReelSetCalculation()
        {
            View.DoReelCalculation();
        }

        public void UpdateCoinPrize(int reelIndex)
        {
            View.UpdatePrize(reelIndex);
        }
        public void UpdateMSCoinPrize(int reelIndex)
        {
            View.MSUpdatePrize(reelIndex);
        }

        public void DecrementRespin()
        {
            View.DecrementRespin();
        }

        public void HideExtraReel()
        {
            View.HideExtraReel();
        }
    }
}
