/*
 * Fetches the initial saga session state through avc and keeps the command alive with Retain until
 * the reply arrives. The reply then goes to OnSessionDataReceived, with the failure flag set when
 * the result is null.
 */
using com.norvedor.videobingo.commands;
using com.norvedor.videobingo.messages;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class UpdateMetaSagaSessionStateCommand : UpdateMetaGameSessionStateCommand
	{
		public override void Execute()
		{
			avc.GetInitialState<MetaSagaSessionState>(OnCallback);

			VBLog.LeaveBreadcrumb(" UpdateMetaSagaSessionStateCommand ");
			Retain();
		}

		private void OnCallback(MetaSagaSessionState result)
		{
			VBLog.LeaveBreadcrumb("UpdateMetaSagaSessionStateCommand : " + "\n" + JsonConvert.SerializeObject(result));

			OnSessionDataReceived(result == null, result);
		}
	}
}
