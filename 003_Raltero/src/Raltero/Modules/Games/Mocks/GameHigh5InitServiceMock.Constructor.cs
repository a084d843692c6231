using Frame.Authentication;
using Modules.Game.Scripts.App;

namespace Raltero.Modules.Games.Mocks
{
	public partial class GameHigh5InitServiceMock
	{
		/// <summary>
		/// A High5 (Pelvonia) game's init data comes from the slots service, as the other games' do.
		/// </summary>
		public GameHigh5InitServiceMock(IAuthenticationService authenticationService,
			IGameReconnectDialogService gameReconnectDialogService, Seam.SDK.ISeamService seamService)
			: base(authenticationService, gameReconnectDialogService, seamService)
		{
		}
	}
}
