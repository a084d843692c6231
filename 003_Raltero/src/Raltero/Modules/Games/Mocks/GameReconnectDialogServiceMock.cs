/*
 * Implements both reconnect dialog interfaces with a method that shows nothing and never calls
 * reconnectCallback or cancelCallback.
 */
using System;
using Modules.Game.Scripts.App;
using Frame.ScreenManagement;
using Frame.ScreenStack;

namespace Raltero.Modules.Games.Mocks
{
	public class GameReconnectDialogServiceMock : IGameReconnectDialogService, IReconnectDialogService
	{
		public void ShowReconnectDialog(Action reconnectCallback, Action cancelCallback = null, string seamResponse = "", string message = "")
		{
		}
	}
}
