/*
 * Reports whether a rocket is present and returns its RocketInfoVO.
 */
namespace Raltero.Slots.GameFeatures.Rocket.Models {
    using Raltero.Slots.GameFeatures.Rocket.Data;

    public interface IRocketDataProvider {
        RocketInfoVO GetRocketInfo();
        bool HasRocket();
    }
}
