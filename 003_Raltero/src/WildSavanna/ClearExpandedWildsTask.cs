/*
 * Sequence task that tells the injected expanding-wild container to clear all expanded wilds, then
 * completes at once without waiting on any view.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace WildSavanna {
	[SPKTask("WildSavannaClearExpandedWilds")]
	public class ClearExpandedWildsTask : AbstractTask {
		IExpandingWildContainerPM expandingWildContainerPM;

		[Inject]
        public void OnPostInject(IExpandingWildContainerPM wildContainerPM) {
			this.expandingWildContainerPM = wildContainerPM;
        }

		public override void Execute() {
			expandingWildContainerPM.ClearAllExpandingWilds();

			Complete();
		}
	}
}
