/*
 * Exposes a machine's outcome chances and a single rigged bumper as SRDebugger options.
 * RegisterOptions must run before the panel reads any property, because every property goes
 * through the static model and playback it stores. It also adds the one shared instance to the
 * panel. Each colour reads one slot of CurrentMachineConfig.Chances and maps to one bumper index
 * in WinomaticPlayback.rigged, where -1 means no bumper is rigged.
 */
using System.ComponentModel;
using Raltero.Modules.MillionaireMachine;

public class MillionaireMachineSROptions : SROptions {
	private static readonly MillionaireMachineSROptions instance = new MillionaireMachineSROptions();

    private static WinomaticPlayback _machinePlayback;
    private static IMillionaireMachineModel _mmModel;

    public static void RegisterOptions(IMillionaireMachineModel mmModel, WinomaticPlayback machinePlayback) {
        _machinePlayback = machinePlayback;
        _mmModel = mmModel;
        SRDebug.Instance?.AddOptionContainer(instance);
    }

    /// <summary>
    /// Removes the same shared instance, but the stored model and playback stay set.
    /// </summary>
    public static void RemoveOptions() {
        SRDebug.Instance?.RemoveOptionContainer(instance);
    }

    [Category("Millionaire Machine")]
    [Sort(0)]
	public float YellowChance {
		get { return _mmModel.CurrentMachineConfig.Chances[0]; }
	}

	[Category("Millionaire Machine")]
	[Sort(1)]
	public bool YellowRigged {
		// Slots and bumpers do not line up: Yellow is Chances[0] but bumper 3, and Pink is
		// Chances[3] but bumper 0.
		get { return _machinePlayback.rigged == 3; }
		// Clearing this toggle writes -1 whatever bumper was rigged, so afterwards no bumper is
		// rigged.
		set { SetBumperRigged(value ? 3 : -1); }
	}

	[Category("Millionaire Machine")]
	[Sort(2)]
	public float GreenChance {
		get { return _mmModel.CurrentMachineConfig.Chances[1]; }
	}

	[Category("Millionaire Machine")]
	[Sort(3)]
	public bool GreenRigged {
		get { return _machinePlayback.rigged == 1; }
		set { SetBumperRigged(value ? 1 : -1); }
	}

	[Category("Millionaire Machine")]
	[Sort(4)]
	public float BlueChance {
        get { return _mmModel.CurrentMachineConfig.Chances[2]; }
	}

	[Category("Millionaire Machine")]
	[Sort(5)]
	public bool BlueRigged {
		get { return _machinePlayback.rigged == 2; }
		set { SetBumperRigged(value ? 2 : -1); }
	}

	[Category("Millionaire Machine")]
	[Sort(6)]
	public float PinkChance {
		get { return _mmModel.CurrentMachineConfig.Chances[3]; }
	}

	[Category("Millionaire Machine")]
	[Sort(7)]
	public bool PinkRigged {
		get { return _machinePlayback.rigged == 0; }
		set { SetBumperRigged(value ? 0 : -1); }
	}

	[Category("Millionaire Machine")]
	[Sort(8)]
	public float RedChance {
		get { return _mmModel.CurrentMachineConfig.Chances[4]; }
	}

	[Category("Millionaire Machine")]
	[Sort(9)]
	public bool RedRigged {
		get { return _machinePlayback.rigged == 4; }
		set { SetBumperRigged(value ? 4 : -1); }
	}

	[Category("Millionaire Machine")]
	[Sort(10)]
	public float JackpotChance {
		get { return _mmModel.CurrentMachineConfig.Chances[5]; }
	}

	[Category("Millionaire Machine")]
	[Sort(11)]
	public bool JackpotRigged {
		get { return _machinePlayback.rigged == 5; }
		set { SetBumperRigged(value ? 5 : -1); }
	}

    /// <summary>
    /// All six toggles are refreshed because they share one rigged value: checking Green sets 1, so
    /// a Yellow checked earlier (3) now reads false.
    /// </summary>
    private void SetBumperRigged(int bumper) {
        _machinePlayback.rigged = bumper;
        OnPropertyChanged("YellowRigged");
        OnPropertyChanged("GreenRigged");
        OnPropertyChanged("BlueRigged");
        OnPropertyChanged("PinkRigged");
        OnPropertyChanged("RedRigged");
        OnPropertyChanged("JackpotRigged");
    }
}
