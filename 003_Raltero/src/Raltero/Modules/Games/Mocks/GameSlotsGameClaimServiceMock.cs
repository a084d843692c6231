using Frame.ScreenManagement;
using Frame.ScreenStack;
using Modules.Game.Scripts.App;
using Seam.SDK.slots;

namespace Raltero.Modules.Games.Mocks
{
	public partial class GameSlotsGameClaimServiceMock : IGameSlotsClaimService
	{
	}
}
