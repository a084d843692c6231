using System;
using System.Collections.Generic;

namespace Raltero.Modules.Games.Mocks
{
	public partial class GameHigh5InitServiceMock
	{
		/// <summary>
		/// The extra request fields are ignored; like the short overload it never answers.
		/// </summary>
		public void RequestInitData (string gameID, Action<Dictionary<string, object>> OnInitCompleted, string featureConfigKey, string deviceId, string appVersion)
		{
			RequestInitData(gameID, OnInitCompleted);
		}
	}
}
