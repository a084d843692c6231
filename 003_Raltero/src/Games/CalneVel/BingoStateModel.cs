/*
 * Relays calls to listeners: each method raises its matching event and does nothing when no
 * handler is attached, so one object can serve both interfaces it implements.
 */
using System;

namespace Games.CalneVel
{
	public class BingoStateModel : IBingoStateModel, IBingoStateService
	{
		public event Action CloseProgressionRequested;
		public event Action ShowProgressionRequested;

		public event Action ModelReady;
		public event Action<string> UpdatePipLabelRequested;
		
		public void ShowProgression()
		{
			ShowProgressionRequested?.Invoke();
		}

		public void CloseProgression()
		{
			CloseProgressionRequested?.Invoke();
		}

		public void ReportModelReady()
		{
			ModelReady?.Invoke();
		}
		
		public void UpdatePipLabel(string label)
		{
			UpdatePipLabelRequested?.Invoke(label);
		}
	}
}
