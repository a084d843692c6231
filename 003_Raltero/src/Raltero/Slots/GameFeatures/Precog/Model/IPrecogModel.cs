/*
 * Configure takes a list of PrecogConfigurationVO. SelectPrecog takes a win-type roll, a precog
 * roll and an optional override string, and returns a precog name. SelectedPrecog is a read-only
 * string.
 */
namespace Raltero.Slots.GameFeatures.Precog.Model {
    using System.Collections.Generic;

    public interface IPrecogModel {

        void Configure(List<PrecogConfigurationVO> precogConfigurations);

        /// <summary>
        /// precogOverride defaults to an empty string when the caller leaves it out.
        /// </summary>
        string SelectPrecog(float winTypeDiceRoll, float precogDiceRoll, string precogOverride = "");

        string SelectedPrecog { get; }
    }
}
