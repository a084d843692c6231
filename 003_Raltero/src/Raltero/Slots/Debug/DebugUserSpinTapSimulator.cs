/*
 * Drives the spin, skip-win-presentation and stop buttons through each button's own tap
 * simulation, passing each one its min and max seconds between taps. Init subscribes to spin
 * requests and pause events and finds the buttons. ToggleSimulation flips simulationActive and
 * starts or stops every enabled button. A pause, or a spin request the token balance cannot cover
 * while the simulation is active, stops all buttons, and OnDestroy removes both handlers.
 */
using Raltero.Services.NetworkServices;
using Raltero.Slots.Bets;
using Raltero.Slots.GameIntegration.Model;
using Raltero.Slots.Keypad.BaseGame;
using Raltero.Slots.Keypad.BaseGame.SkipWinPresentation;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using Raltero.Slots.Keypad.BaseGame.StopButton;
using Raltero.Slots.Services.SpinService.Signals;
using UnityEngine;
using UnityEngine.UI;

using Zenject;

namespace Raltero.Slots.Debug
{
  public class DebugUserSpinTapSimulator : MonoBehaviour
  {
    public bool AutoTapSpin = true;
    public float MinSecBetweenSpinTap;
    public float MaxSecBetweenSpinTap = 1f;

    public bool AutoTapSkip = true;
    public float MinSecBetweenSkipTap;
    public float MaxSecBetweenSkipTap = 1f;

    public bool AutoTapStop = true;
    public float MinSecBetweenStopTap;
    public float MaxSecBetweenStopTap = 1f;

    public Text buttonTextField;

    /// <summary>
    /// StopSimulation leaves this flag as it is, so after a pause or low balance stops the buttons,
    /// the next ToggleSimulation sets it false and only stops them again.
    /// </summary>
    private bool simulationActive = false;

    BaseButtonElement spinButton;
    BaseButtonElement skipButton;
    BaseButtonElement stopButton;

    IBalanceModel _balanceModel;
    IBetModel _betModel;

    SpinRequestedSignal _spinRequestedSignalTrigger;
    IGamePauseModel _pauseModel;

    [Inject]
    private void Init(SpinRequestedSignal spinRequestedSignalTrigger, IBalanceModel balanceModel, IBetModel betModel, IGamePauseModel pauseModel)
    {
      _balanceModel = balanceModel;
      _betModel = betModel;
      _spinRequestedSignalTrigger = spinRequestedSignalTrigger;
      _spinRequestedSignalTrigger.Event += OnSpinRequested;
      _pauseModel = pauseModel;
      _pauseModel.GamePaused += OnPauseRequested;

      if (spinButton == null)
      {
        // Also finds inactive objects and assets. The first button found is taken, so a single
        // instance is used as well.
        var allButtons = Resources.FindObjectsOfTypeAll<SpinButton>();

        if (allButtons.Length > 0)
        {
          spinButton = allButtons[0];
        }
      }

      if (skipButton == null)
      {
        var allButtons = Resources.FindObjectsOfTypeAll<SkipWinPresentationButton>();

        if (allButtons.Length > 0)
        {
          skipButton = allButtons[0];
        }
      }

      if (stopButton == null)
      {
        var allButtons = Resources.FindObjectsOfTypeAll<StopButton>();

        if (allButtons.Length > 0)
        {
          stopButton = allButtons[0];
        }
      }
    }


    private void OnPauseRequested()
    {
      StopSimulation();
    }

    /// <summary>
    /// When the token balance cannot cover the current total bet and the simulation is active,
    /// tapping stops before further spins.
    /// </summary>
    private void OnSpinRequested()
    {
      if (!_balanceModel.CanWager(_betModel.CurrentTotalBet, BalanceType.token) && simulationActive)
      {
        StopSimulation();
      }
    }

    /// <summary>
    /// Does not change simulationActive. If an auto-tap flag is set for a button that Init did not
    /// find, the call throws NullReferenceException.
    /// </summary>
    public void StartSimulation()
    {
      if (AutoTapSpin)
      {
        spinButton.StartTapSimulation(MinSecBetweenSpinTap, MaxSecBetweenSpinTap);
      }

      if (AutoTapSkip)
      {
        skipButton.StartTapSimulation(MinSecBetweenSkipTap, MaxSecBetweenSkipTap);
      }

      if (AutoTapStop)
      {
        stopButton.StartTapSimulation(MinSecBetweenStopTap, MaxSecBetweenStopTap);
      }

      if (buttonTextField != null)
      {
        buttonTextField.text = "STOP TAP SIMULATION";
      }
    }

    /// <summary>
    /// Checks each button for null, so it can run even when Init found none of them.
    /// </summary>
    public void StopSimulation()
    {
      if (spinButton != null)
      {
        spinButton.StopTapSimulation();
      }

      if (skipButton != null)
      {
        skipButton.StopTapSimulation();
      }

      if (stopButton != null)
      {
        stopButton.StopTapSimulation();
      }

      if (buttonTextField != null)
      {
        buttonTextField.text = "START TAP SIMULATION";
      }
    }

    public void ToggleSimulation()
    {
      simulationActive = !simulationActive;

      if (simulationActive)
      {
        StartSimulation();
      }
      else
      {
        StopSimulation();
      }
    }

    void OnDestroy()
    {
      _spinRequestedSignalTrigger.Event -= OnSpinRequested;
      _pauseModel.GamePaused -= OnPauseRequested;
    }
  }
}
