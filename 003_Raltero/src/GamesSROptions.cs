/*
 * Debug-menu control that loads the game chosen by id. It closes the iris UI, hides the HUD and,
 * once hiding completes, asks the activation service to load the game. Services come from the
 * SRFrameUtil container on each call.
 */
using System.ComponentModel;
using Frame.Debugger;
using Raltero.Modules.Games;
using Raltero.Modules.Hud;
using Raltero.Modules.UI.Iris;
using UnityEngine;

public class GamesSROptions : SROptions
{
    private static readonly GamesSROptions instance = new GamesSROptions();

    [RuntimeInitializeOnLoadMethod]
    private static void RegisterOptions()
    {
		SRDebug.Instance.AddOptionContainer(instance);
	}

    [Category("Games")]
    [Sort(0)]
    public GameId GameId { get; set; }

    [Category("Games")]
    [DisplayName("Load Game")]
    [Sort(1)]
    public void LoadGame()
    {
		var model = GetModel();

	    // Does nothing when the selected game is already running. The ids are compared using the
	    // enum value's name text.
	    if (model.IsInGame)
		    if (model.GameId == GameId.ToString())
			    return;

		GetIris().Close();

        GetHud().Hide(() =>
            {
                // Starting the load inside the hide callback means it begins only after the HUD
                // has finished hiding.
                GetService().LoadGame(GameId.ToString(), "sr_options", -1);
            });
	}

	#region Dependencies
	private IGameActivationModel GetModel()
	{
		return SRFrameUtil.GetContainer().Resolve<IGameActivationModel>();
	}

	private IGameActivationService GetService()
	{
		return SRFrameUtil.GetContainer().Resolve<IGameActivationService>();
	}

	private IHudController GetHud()
	{
		return SRFrameUtil.GetContainer().Resolve<IHudController>();
	}

	private IUIIrisService GetIris()
	{
		return SRFrameUtil.GetContainer().Resolve<IUIIrisService>();
	}
    #endregion
}
