/*
 * Registers an FTUE option container with the debugger at runtime load. The container defines no
 * options of its own.
 */
using Frame.Debugger;
using UnityEngine;
using Cortex = Frame.Modules.FTUE.Cortex;

public class FTUESROptions : SROptions 
{
    private static readonly FTUESROptions instance = new FTUESROptions();

    [RuntimeInitializeOnLoadMethod]
    private static void RegisterOptions()
    {
        SRDebug.Instance.AddOptionContainer(instance);
    }
}
