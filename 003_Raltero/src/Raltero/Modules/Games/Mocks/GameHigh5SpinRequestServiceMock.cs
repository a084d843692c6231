using Frame.Authentication;
using Seam.SDK;

namespace Modules.Game.Scripts.App
{
	/// <summary>
	/// Spins of a High5 (Pelvonia) game sent straight to the slots client, as the other games'
	/// spins: the High5 stops of a forced outcome are already in the message's additional args.
	/// </summary>
	public class GameHigh5SpinRequestServiceMock : Raltero.Modules.Game.GameSpinRequestServiceMock
	{
		public GameHigh5SpinRequestServiceMock(IAuthenticationService authenticationService,
			IGameReconnectDialogService gameReconnectDialogService, ISeamService seamService)
			: base(authenticationService, gameReconnectDialogService, seamService)
		{
		}
	}
}
