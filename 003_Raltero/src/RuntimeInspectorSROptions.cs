/*
 * Adds Show and Destroy buttons to SRDebugger that forward to the RuntimeInspectorController
 * resolved from the SRFrameUtil container on each press.
 */
using System.ComponentModel;
using Frame.Debugger;
using UnityEngine;

/// <summary>
/// Unlike the other option classes, this one does not derive from SROptions, so DisplayName has to
/// be named through SROptions.
/// </summary>
public class RuntimeInspectorSROptions
{
    private static RuntimeInspectorSROptions instance = new RuntimeInspectorSROptions();

    [RuntimeInitializeOnLoadMethod]
    private static void RegisterOptions()
    {
        SRDebug.Instance.AddOptionContainer(instance);
    }

    [Category("Runtime Inspector")]
    [SROptions.DisplayName("Show")]
    public void ShowRuntimeInspector()
    {
        SRFrameUtil.GetContainer()
            .Resolve<RuntimeInspectorController>()
            .Show();
    }

    [Category("Runtime Inspector")]
    [SROptions.DisplayName("Destroy")]
    public void DestroyRuntimeInspector()
    {
        SRFrameUtil.GetContainer()
            .Resolve<RuntimeInspectorController>()
            .Destroy();
    }
}
