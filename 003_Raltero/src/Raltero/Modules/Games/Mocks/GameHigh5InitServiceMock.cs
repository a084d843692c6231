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
	public partial class GameHigh5InitServiceMock : IGameInitService
	{
		/// <summary>
		/// Never calls OnInitCompleted, so a caller waiting on it waits forever.
		/// </summary>
		public void RequestInitData (string gameID, Action<Dictionary<string, object>> OnInitCompleted)
		{
		}
	}
}
