/*
 * Two sequence tasks that drive the free-spin wild reel presenter. MMFSCHnageReelToWild uses its
 * SetReel parameter to choose an action. When true, it turns the first reel listed in the spin
 * result's "wildReels" entirely wild. When false, it restores the reel that was changed.
 * MMFSSaveReelSetTask only snapshots the reel set. The snapshot is taken once and a restore writes
 * it back, so saving has to happen while the reels still hold their original symbols.
 */
using System.Collections.Generic;
using Game.Slots.GameFeatures.MonteCarlo;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Factories.Views;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using UnityEngine;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMFSCHnageReelToWild")]
    [SPKParameter("SetReel", typeof(bool), Index = 0)]

    public class MMFSCHnageReelToWild : AbstractTask
    {
        private IReelsModel _reelsModel;
        private ISpinDataProvider _spinDataProvider;
        private bool _setReel;
        private IMMFSWIldPresenter _MMFSWIldPresenter;
        
        [Inject]
        public void Init(bool SetReel,
            IMMFSWIldPresenter mMFSWIldPresenter,
            IReelsModel reelsModel,
            ISpinDataProvider spinDataProvider)
        {
            _setReel = SetReel;
            _reelsModel = reelsModel;
            _spinDataProvider = spinDataProvider;
            _MMFSWIldPresenter = mMFSWIldPresenter;
        }

        public override void Execute()
        {
            if (_setReel)
            {
                // The as cast yields null unless the value is a List<object>. Only the first entry
                // is used, and an empty list leaves the reels unchanged.
                List<object> wildReels = _spinDataProvider.CurrentSpinResult.GameSpecificValues["wildReels"] as List<object>;
                
                if (wildReels.Count > 0)
                {
                    _MMFSWIldPresenter.ChangeReelStripTOWild(int.Parse(wildReels[0].ToString()));
                }
            }
            else
            {
                // A SetReel=false run restores whichever reel was last turned wild, if any, and
                // also takes the snapshot if none exists yet.
                _MMFSWIldPresenter.ResetReelStripTOWild();
            }
            
            Complete();
        }
    }

    [SPKTask("MMFSSaveReelSetTask")]
    public class MMFSSaveReelSetTask : AbstractTask
    {
        private IMMFSWIldPresenter _MMFSWIldPresenter;
        
        [Inject]
        public void Init(IMMFSWIldPresenter mMFSWIldPresenter)
        {
            _MMFSWIldPresenter = mMFSWIldPresenter;
        }
        
        public override void Execute()
        {
            _MMFSWIldPresenter.SaveFreeSpinReelSet();
            Complete();
        }
    }
}
