/*
 * Classifies a win as a BigWinType from the win data and bet model, with the Zenject container
 * passed in to resolve other dependencies.
 */
using Raltero.Modules.Games;
using Raltero.Slots.Bets;
using Raltero.Slots.Services.SpinService.Data;
using Zenject;

namespace Raltero.Slots.Services.SpinService
{
    public delegate BigWinType CalculateMetricsBigWinType(WinDataVO winData, IBetModel betModel, DiContainer resolver);
}
