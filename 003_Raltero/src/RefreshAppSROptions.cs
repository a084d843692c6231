/*
 * Adds an SRDebugger button that resolves IRefreshAppService from the SRFrameUtil container when
 * pressed and calls ForceRestart on it. The options container registers itself when the runtime
 * loads.
 */
using System.ComponentModel;
using Frame.Debugger;
using Raltero.Modules.RefreshAppService;
using UnityEngine;

public class RefreshAppSROptions : SROptions
{
    private static readonly RefreshAppSROptions instance = new RefreshAppSROptions();

    [RuntimeInitializeOnLoadMethod]
	private static void RegisterOptions()
	{
		SRDebug.Instance.AddOptionContainer(instance);
	}

	[Category("Refresh app")]
	[DisplayName("Force refresh app data")]
	public void ForceRefreshApp()
	{
		SRFrameUtil.GetContainer()
			.Resolve<IRefreshAppService>()
			.ForceRestart();
	}
}
