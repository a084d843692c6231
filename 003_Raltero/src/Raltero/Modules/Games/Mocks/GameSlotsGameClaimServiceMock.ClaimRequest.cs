using System;
using System.Collections.Generic;

namespace Raltero.Modules.Games.Mocks
{
	public partial class GameSlotsGameClaimServiceMock
	{
		/// <summary>
		/// No server: the claim is dropped and onSuccess is never called.
		/// </summary>
		public void ClaimRequest(string gameid, Dictionary<string, object> claim, string hash, Action<string> onSuccess)
		{
		}
	}
}
