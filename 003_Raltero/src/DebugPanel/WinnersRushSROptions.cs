/*
 * Adds a Winners Rush section to the SRDebugger options panel, registered on load through a single
 * static instance. Contribute, StartSimulation and StopSimulation each resolve IWinnersRushService
 * from the container when clicked and forward to it. Contribute sends whatever ContributionValue
 * holds, which is 0 until it is edited in the panel.
 */
using System.ComponentModel;
using DebugPanel;
using Frame.Debugger;
using Raltero.Modules.WinnersRush;
using UnityEngine;

namespace DebugPanel
{
    public class WinnersRushSROptions : SROptions
    {
        private static readonly WinnersRushSROptions instance = new WinnersRushSROptions();
        private int _contributionValue;

        /// <summary>
        /// Runs automatically when the game loads, so the entries appear without any scene setup.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        private static void RegisterOptions()
        {
            SRDebug.Instance.AddOptionContainer(instance);
        }

        [Category("Winners Rush")]
        [Sort(1)]
        public void Contribute()
        {
            SRFrameUtil.GetContainer().Resolve<IWinnersRushService>().Contribute(_contributionValue, null);
        }

        [Category("Winners Rush")]
        [DisplayName("Contribution Value")]
        [Sort(2)]
        public int ContributionValue
        {
            get => _contributionValue;
            set => _contributionValue = value;
        }
        
        [Category("Winners Rush")]
        [Sort(3)]
        public void StartSimulation()
        {
            SRFrameUtil.GetContainer().Resolve<IWinnersRushService>().StartSimulation();
        }
        
        [Category("Winners Rush")]
        [Sort(4)]
        public void StopSimulation()
        {
            SRFrameUtil.GetContainer().Resolve<IWinnersRushService>().StopSimulation();
        }
    }
}
