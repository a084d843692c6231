/*
 * Replaces every symbol on one reel with "W" and later writes the original symbols back from a
 * snapshot of the whole reel set. The snapshot is taken on the first SaveFreeSpinReelSet or
 * ResetReelStripTOWild call and is not refreshed afterwards. The reel index and a changed flag
 * link ChangeReelStripTOWild to the later reset. Restoring reads from the snapshot, so the
 * snapshot must be taken before any reel is turned wild, or the wild symbols would be saved
 * instead.
 */
using System.Collections.Generic;
using Game.Slots.GameFeatures.MonteCarlo;
using Game.Slots.Reels.Models;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public class MMFSWIldPresenter:IMMFSWIldPresenter
    {
        private IReelsModel _reelsModel;
        /// <summary>
        /// Snapshot lists indexed by reel id, with room for five reels; each list holds that reel's
        /// symbols in position order.
        /// </summary>
        private List<string>[] reelsSetSaved = new List<string>[5];
        /// <summary>
        /// -1 means no reel is currently recorded as wild.
        /// </summary>
        private int SavedReelIndex = -1;
        private bool isReelSetSaved = false;
        private bool isReelChanged = false;
    
        [Inject]
        public void Init(IReelsModel reelsModel)
        {
            _reelsModel = reelsModel;
            isReelSetSaved = false;
        }
        public void ChangeReelStripTOWild(int reelIndex)
        {
            SavedReelIndex = reelIndex;
            ChangeReelStripToWild(SavedReelIndex);
            isReelChanged = true;
        }
        public void ResetReelStripTOWild()
        {
            SaveReelSet();
            // Index and flag are set together on change and cleared together here, so a second
            // reset without a new change does nothing.
            if (isReelChanged&&SavedReelIndex != -1)
            {
                ResetStripToWild(SavedReelIndex);
                SavedReelIndex = -1;
                isReelChanged = false;
            }
        }

        public void SaveFreeSpinReelSet()
        {
            SaveReelSet();
        }
        private void ChangeReelStripToWild(int reelIndex)
        {
            int numberOfSymbolsOnReel = _reelsModel.GetNumberOfSymbolsOnReel(reelIndex);
            for (int index = 0; index < numberOfSymbolsOnReel; index++)
            {
                _reelsModel.ReplaceSymbolInReel(reelIndex, index, "W");
            }
        }
        private void ResetStripToWild(int reelIndex)
        {
            int numberOfSymbolsOnReel = _reelsModel.GetNumberOfSymbolsOnReel(reelIndex);
            for (int index = 0; index < numberOfSymbolsOnReel; index++)
            {
                // Writes back by position, so the reel must still have the same length as when the
                // snapshot was taken.
                _reelsModel.ReplaceSymbolInReel(reelIndex, index, reelsSetSaved[reelIndex][index]);
            }
        }
        
        private void SaveReelSet()
        {
            if (!isReelSetSaved)
            {
                for (int reelId = 0; reelId < _reelsModel.GetNumberOfReels(); reelId++)
                {
                    int numberOfSymbolsOnReel = _reelsModel.GetNumberOfSymbolsOnReel(reelId);
                    for (int index = 0; index < numberOfSymbolsOnReel; index++)
                    {
                        string currentSymbolOnReel = _reelsModel.GetSymbolOnReel(reelId, index);
                   
                        if (!isReelSetSaved)
                        {
                            if (reelsSetSaved[reelId] != null)
                            {
                                reelsSetSaved[reelId].Add(currentSymbolOnReel);
                            }
                            else
                            {
                                reelsSetSaved[reelId] = new List<string>();
                                reelsSetSaved[reelId].Add(currentSymbolOnReel);
                            }
                        }
                    }
                }
                // Set after the copy so later calls skip it. Another pass would append a second
                // copy of every symbol to the existing lists.
                isReelSetSaved = true;
            }
        }
    }
}
