/*
 * Adds debug-panel controls for the "token" and "medallion" balances. For each currency there are
 * buttons to load, deduct, add and set the balance, all acting on an editable amount field, plus
 * buttons that spawn "Pickable Medallion" prefabs at fixed positions. Every action resolves its
 * services from the container when it is pressed. None of the async balance calls are awaited, so
 * each button returns at once.
 */
using System.ComponentModel;
using Frame.Balance;
using Frame.Debugger;
using Raltero.Modules.FX;
using UnityEngine;

public class BalanceSROptions : SROptions
{
    private static readonly BalanceSROptions instance = new BalanceSROptions();
    
    [RuntimeInitializeOnLoadMethod]
    private static void RegisterOptions()
    {
        SRDebug.Instance.AddOptionContainer(instance);
    }

    /// <summary>
    /// Passed to every balance update as its source tag, so these changes can be told apart from
    /// gameplay changes.
    /// </summary>
    private const string BalanceUpdateSource = "srOptions";

    /// <summary>
    /// The Sort values lay each group out as Load (0), Deduct (1), amount (2), Add (3), Create (4).
    /// </summary>
    [Category("Tokens Balance")]
    [DisplayName("Load")]
    [Sort(0)]
    public void LoadTokens()
    {
        SRFrameUtil.GetContainer().Resolve<IBalanceService>().LoadBalanceAsync("token");
    }

    /// <summary>
    /// Edited in the panel and read by Add and Deduct. Only the whole-number part is used.
    /// </summary>
    [Category("Tokens Balance")]
    [Sort(2)]
    public double TokensAmount { get; set; }

    [Category("Tokens Balance")]
    [DisplayName("Add")]
    [Sort(3)]
    public void AddTokens()
    {
        var ts = SRFrameUtil.GetContainer().Resolve<IBalanceService>();
        // The token effect is requested at a fixed position, independent of the amount added.
        SRFrameUtil.GetContainer().Resolve<IVFXService>().RequestVFX(new Vector3(0f, -50f, 90f), VFXType.Tokens);
        // The cast to long truncates toward zero, so 12.9 adds 12.
        ts.UpdateBalanceAsync("token", (long)TokensAmount, null, null, true, BalanceUpdateSource, false);
    }

    [Category("Tokens Balance")]
    [DisplayName("Deduct")]
    [Sort(1)]
    public void DeductTokens()
    {
        // The negation happens before the cast, so an amount of 5.7 becomes -5.7 and then -5.
        SRFrameUtil.GetContainer().Resolve<IBalanceService>().UpdateBalanceAsync("token", (long)-TokensAmount, null, null, true, BalanceUpdateSource, false);
    }

    [Category("Tokens Balance")]
    [DisplayName("Create")]
    [Sort(4)]
    public void SetTokens()
    {
        // "Create" sets the balance to exactly 0 rather than adding anything.
        SRFrameUtil.GetContainer().Resolve<IBalanceService>().SetBalanceAsync("token", 0);
    }

    [Category("Medallions Balance")]
    [DisplayName("Load")]
    [Sort(0)]
    public void LoadMedallions()
    {
        SRFrameUtil.GetContainer().Resolve<IBalanceService>().LoadBalanceAsync("medallion");
    }

    [Category("Medallions Balance")]
    [Sort(2)]
    public double MedallionsAmount { get; set; }

    [Category("Medallions Balance")]
    [DisplayName("Add")]
    [Sort(3)]
    public void AddMedallions()
    {
        var ts = SRFrameUtil.GetContainer().Resolve<IBalanceService>();
        SRFrameUtil.GetContainer().Resolve<IVFXService>().RequestVFX(new Vector3(0f, -50f, 90f), VFXType.Medallions);
        ts.UpdateBalanceAsync("medallion", (long)MedallionsAmount, null, null, true, BalanceUpdateSource, false);
    }

    [Category("Medallions Balance")]
    [DisplayName("Deduct")]
    [Sort(1)]
    public void DeductMedallions()
    {
        SRFrameUtil.GetContainer().Resolve<IBalanceService>().UpdateBalanceAsync("medallion", (long)-MedallionsAmount, null, null, true, BalanceUpdateSource, false);
    }

    [Category("Medallions Balance")]
    [DisplayName("Create")]
    [Sort(4)]
    public void SetMedallions()
    {
        SRFrameUtil.GetContainer().Resolve<IBalanceService>().SetBalanceAsync("medallion", 0);
    }
    
    [Category("Medallions Balance")]
    [DisplayName("Spawn Medallion")]
    [Sort(5)]
    public void SpawnMedallion()
    {
        // The prefab is loaded asynchronously; its position is set in the callback once the
        // instance exists.
        SRFrameUtil.GetContainer().Resolve<Frame.AssetLoading.IAssetLoadingService>().InstantiatePrefab("Pickable Medallion", (obj) =>
        {
            obj.transform.position = new Vector3(0f, 0f, 30f);
        });
    }
    
    [Category("Medallions Balance")]
    [DisplayName("Spawn Two Medallions")]
    [Sort(6)]
    public void SpawnTwoMedallions()
    {
        // The two spawns run independently at x = -5 and x = 5, and can finish in either order.
        var assets = SRFrameUtil.GetContainer().Resolve<Frame.AssetLoading.IAssetLoadingService>();
        assets.InstantiatePrefab("Pickable Medallion", (obj) =>
        {
            obj.transform.position = new Vector3(-5f, 0f, 30f);
        });
        assets.InstantiatePrefab("Pickable Medallion", (obj) =>
        {
            obj.transform.position = new Vector3(5f, 0f, 30f);
        });

    }
    [Category("Medallions Balance")]
    [DisplayName("Spawn Automatic Medallion")]
    [Sort(7)]
    public void SpawnAutomaticMedallion()
    {
        SRFrameUtil.GetContainer().Resolve<Frame.AssetLoading.IAssetLoadingService>().InstantiatePrefab("Pickable Medallion", (obj) =>
        {
            obj.transform.position = new Vector3(-5f, -2f, 30f);
            // Immediately after placement, the auto-collect parameters are set on the instance's
            // PickableMedallion component. The three automatic variants pass 0, 1 and 3.
            obj.GetComponent<PickableMedallion>().SetAutollectCollectParameters(0f);
        });
    }
    
    [Category("Medallions Balance")]
    [DisplayName("Spawn Automatic Medallion delay 1")]
    [Sort(8)]
    public void SpawnAutomaticMedallion1()
    {
        SRFrameUtil.GetContainer().Resolve<Frame.AssetLoading.IAssetLoadingService>().InstantiatePrefab("Pickable Medallion", (obj) =>
        {
            obj.transform.position = new Vector3(0f, -2f, 30f);
            obj.GetComponent<PickableMedallion>().SetAutollectCollectParameters(1);
        });
    }
    
    [Category("Medallions Balance")]
    [DisplayName("Spawn Automatic Medallion delay 2")]
    [Sort(9)]
    public void SpawnAutomaticMedallion2()
    {
        SRFrameUtil.GetContainer().Resolve<Frame.AssetLoading.IAssetLoadingService>().InstantiatePrefab("Pickable Medallion", (obj) =>
        {
            obj.transform.position = new Vector3(5f, -2f, 30f);
            obj.GetComponent<PickableMedallion>().SetAutollectCollectParameters(3);
        });
    }
}
