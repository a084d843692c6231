using System;
using System.Collections.Generic;

using Frame.Authentication;

using Raltero.Services.NetworkServices.Network;

using Modules.Game.Scripts.App;

using Seam.SDK.slots.Result;
using Frame.ScreenManagement;
using Frame.Orchestration;
using Raltero.Services.NetworkServices;
using Frame.ScreenStack;

namespace Raltero.Modules.Games.Mocks
{
	public partial class GameHigh5InitServiceMock : GameInitServiceMock, IGameInitService
	{
		/// <summary>
		/// Asks the slots service for the game's init data, as the kit's other init mock does.
		/// </summary>
		public new void RequestInitData (string gameID, Action<Dictionary<string, object>> OnInitCompleted)
		{
			base.RequestInitData(gameID, OnInitCompleted);
		}
	}
}
