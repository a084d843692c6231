/*
 * Copies reel replacements and spin substitutions from the substitution model into the reels
 * replacement model each time it runs. Both models are injected through Init, which must run
 * before Execute.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Symbols;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("High5SetReelReplacements")]
    public class SetReelReplacementsTask : AbstractTask {
		private IReelsReplacementModel replacementModel;
		private ISubstitutionModel _substitutionModel;

		[Zenject.Inject]
		public void Init(IReelsReplacementModel replacementModel, ISubstitutionModel substitutionModel)  {
			this.replacementModel = replacementModel;
			_substitutionModel = substitutionModel;
		}

		public override void Execute()
		{
	        replacementModel.SetReelReplacements(_substitutionModel.GetReelReplacements());
            // The clear sits between the two setters, so the spin substitutions set next are not
            // wiped by it.
            replacementModel.ClearSubstitutionSymbols();
	        replacementModel.SetSpinSubstitution(_substitutionModel.GetSpinSubstitutions());

	        Complete();
		}
	}
}
