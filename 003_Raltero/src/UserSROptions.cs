/*
 * Adds SRDebugger buttons that unlock a game machine or mark it as played through IGrandUser,
 * using the SKU typed into the Machine Sku field.
 */
using System;
using System.ComponentModel;
using Frame.Debugger;
using Raltero.Modules.GrandUsers;
using UnityEngine;

public class UserSROptions : SROptions
{
    private static readonly UserSROptions instance = new UserSROptions();

    //-----------------------
    // Getter and Setter
    //-----------------------

    [RuntimeInitializeOnLoadMethod]
    private static void RegisterOptions()
    {
        SRDebug.Instance.AddOptionContainer(instance);
    }

    [Category("User Data")]
    [DisplayName("Unlock Game Machine")]
    [Sort(1)]
    public void UnlockMachine()
    {
        // The SKU is rejected, with an error log and no call, when it is null, empty or contains a
        // space; tabs and other whitespace still pass.
        if (String.IsNullOrEmpty(MachineSku) || MachineSku.Contains(" "))
        {
            Debug.LogError("[SRDebugger] MachineSku is not can be null, empty, or has spaces");
            return;
        }

        // IGrandUser is resolved on each press.
        SRFrameUtil.GetContainer().Resolve<IGrandUser>().UnlockMachine(MachineSku);
    }

    [Category("User Data")]
    [DisplayName("Mark Game Machine as Played")]
    [Sort(2)]
    public void PlayMachine()
    {
        if (String.IsNullOrEmpty(MachineSku) || MachineSku.Contains(" "))
        {
            Debug.LogError("[SRDebugger] MachineSku is not can be null, empty, or has spaces");
            return;
        }

        SRFrameUtil.GetContainer().Resolve<IGrandUser>().MarkMachinePlayed(MachineSku);
    }

    [Category("User Data")]
    [DisplayName("Game Machine Sku")]
    [Sort(0)]
    public string MachineSku { get; set; } = string.Empty;
}
