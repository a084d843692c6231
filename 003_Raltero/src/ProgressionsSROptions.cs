/*
 * Provides SRDebugger controls for one progression chosen by the ID field, plus reward and
 * inventory commands. The options register themselves when the runtime loads. Load asks
 * IProgressionsService to load progressions. In its callback it copies the matching progression
 * from IProgressionsModel into the display properties. Overwrite and Contribute send the edited
 * fields back through the service. Every service is resolved from the SRFrameUtil container at the
 * moment a button is pressed.
 */
using System.ComponentModel;
using Frame;
using Frame.Debugger;
using Frame.Progressions;
using UnityEngine;
using Raltero.Modules.FX;
using Frame.Inventory;

public class ProgressionsSROptions : SROptions {
	private static readonly ProgressionsSROptions instance = new ProgressionsSROptions();

    //-----------------------
    // Getter and Setter
    //-----------------------
    
    [RuntimeInitializeOnLoadMethod]
	private static void RegisterOptions()
	{
		SRDebug.Instance.AddOptionContainer(instance);
	}

	[Category("Progression")]
	[DisplayName("Ixdefen")]
	[Sort(1)]
	public int ProgressionLevel { get; set; }

	[Category("Progression")]
	[DisplayName("Name")]
	[Sort(1)]
	public string ProgressionName { get; set; }

	[Category("Progression")]
	[DisplayName("Total")]
	[Sort(2)]
	public double ProgressionTotal { get; private set; }

	[Category("Progression")]
	[DisplayName("Current")]
	[Sort(3)]
	public double ProgressionCurrent { get; private set; }

	[Category("Progression")]
	[DisplayName("Max")]
	[Sort(4)]
	public double ProgressionMax { get; private set; }

	[Category("Progression")]
	[DisplayName("Percentage")]
	[Sort(5)]
	public string ProgressionPercentage { get; private set;	}

	[Category("Progression")]
	[DisplayName("Max")]
	[Sort(6)]
	public string ProgressionAction { get; private set;	}

	[Category("Progression")]
	[DisplayName("Load")]
	[Sort(7)]
	public void LoadProgression()
	{
		SRFrameUtil.GetContainer()
			.Resolve<IProgressionsService>()
			.LoadProgressions(delegate
			{
				// The model is read inside the callback given to LoadProgressions, and
				// ProgressionId is read at that point, not when the button was pressed.
				var prog = SRFrameUtil.GetContainer()
					.Resolve<IProgressionsModel>()
					.GetProgression(ProgressionId);
				
				// These auto-properties raise no change events themselves, so each assignment is
				// followed by OnPropertyChanged for the panel to redraw that field.
				ProgressionLevel = prog.Level;
				OnPropertyChanged("ProgressionLevel");

				ProgressionTotal = prog.Total;
				OnPropertyChanged("ProgressionTotal");

				ProgressionName = prog.Name;
				OnPropertyChanged("ProgressionName");

				ProgressionCurrent = prog.Current;
				OnPropertyChanged("ProgressionCurrent");
				
				ProgressionMax = prog.Max;
				OnPropertyChanged("ProgressionMax");

				ProgressionPercentage = prog.Percentage;
				OnPropertyChanged("ProgressionPercentage");

				ProgressionAction = prog.Action;
				OnPropertyChanged("ProgressionAction");
			});
	}

	//-----------------------
	// Overwrite
	//-----------------------

	[Category("Progression")]
	[DisplayName("Amount")]
	[Sort(8)]
	public int ProgressionAmount { get; set; }

	/// <summary>
	/// This field and the neighbouring Amount and Unlock rewards fields are inputs only: the
	/// Overwrite and Contribute buttons read them, and Load never changes them.
	/// </summary>
	[Category("Progression")]
	[DisplayName("Check")]
	[Sort(9)]
	public bool ProgressionCheck { get; set; }

	[Category("Progression")]
	[DisplayName("Unlock rewards")]
	[Sort(10)]
	public bool ProgressionUnlockRewards { get; set; }

	[Category("Progression")]
	[DisplayName("Overwrite (Id+ixdefen+amount+check+unlock)")]
	[Sort(11)]
	public void OverwriteProgression()
	{
		// The level comes from the Ixdefen field, which Load also fills. Loading and then overwriting
		// keeps the current level unless it was edited.
		SRFrameUtil.GetContainer()
		.Resolve<IProgressionsService>()
		.OverwriteProgression(ProgressionId, ProgressionLevel, ProgressionAmount, ProgressionCheck, ProgressionUnlockRewards);
	}

	[Category("Progression")]
	[DisplayName("Contribute (Id+amount)")]
	[Sort(12)]
	public void ContributeProgression()
	{
		// An XP effect is requested at a fixed point before the contribution is sent, regardless
		// of the contribution's outcome.
		SRFrameUtil.GetContainer()
		.Resolve<IVFXService>()
        .RequestVFX(new Vector3(50, -49, 90), VFXType.XP);

		SRFrameUtil.GetContainer()
			.Resolve<IProgressionsService>()
			.ContributeProgression(ProgressionId, ProgressionAmount);
	}

	//-----------------------
	// Rewards
	//-----------------------

	[Category("Progression")]
	[DisplayName("ID")]
    [Sort(0)]
	public string ProgressionId { get; set; } = "global-gc3";

	[Category("Rewards")]
	[DisplayName("Deasign all user rewards")]
	public void DeassignUserRewards()
	{
		// Uses the literal id rather than the ID field, so changing the ID field does not change
		// which progression's rewards are deassigned.
		SRFrameUtil.GetContainer()
			.Resolve<IProgressionsService>()
			.DeassignAllRewards("global-gc3");
	}



    //-----------------------
	// Inventory Commands
	//-----------------------

	[Category("Inventory")]
	[DisplayName("Delete user inventory")]
	public void DeleteUserInventory()
	{
		// Acts on the whole user inventory and uses no progression field.
		SRFrameUtil.GetContainer()
			.Resolve<IInventoryService>()
			.DeleteUserInventory();
	}
}
