/*
 * Fires mystical chest analytics, one call for a multiplier result and one for random award
 * values. Each call carries bet, win and coins gained.
 */
using Newtonsoft.Json.Linq;
using Raltero.Slots.Analytics;
using Raltero.Services.Analytics;
using Raltero.Slots.GameFeatures;

namespace Raltero.Slots.Features.TokenFairy.Analytics
{
  public interface ITokenFairyAnalyticsService
  {
    void FireMysticalChestMultiplierShown(long betValue, long winAmount, int multiplier, long coinsGained);

    void FireMysticalChestRandomAwardShown(long betValue, long winAmount, long[] awardValues, long coinsGained);
  }
}
