/*
 * Keeps a pause/resume button label in step with the pause model and forwards clicks to the pause
 * service. Init sets the label from the current state and subscribes to the model's events, so
 * pauses from any source update it; OnDestroy unsubscribes.
 */
using Raltero.Slots.GameIntegration.Model;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class InternalPauseResume : MonoBehaviour
{
    public Text buttonTextField;

    private IGamePauseModel model;
    private IGamePauseService _pauseService;

    [Inject]
    public void Init(IGamePauseService pauseService, IGamePauseModel model)
    {
        _pauseService = pauseService;
        this.model = model;
        if (model.IsPaused)
        {
            buttonTextField.text = "RESUME";
        }
        else
        {
            buttonTextField.text = "PAUSE";
        }

        model.GamePaused += OnGamePaused;
        model.GameResumed += OnGameResumed;
    }

    private void OnDestroy()
    {
        model.GamePaused -= OnGamePaused;
        model.GameResumed -= OnGameResumed;
    }

    private void OnGameResumed()
    {
        buttonTextField.text = "PAUSE";
    }

    private void OnGamePaused()
    {
        buttonTextField.text = "RESUME";

    }

    /// <summary>
    /// The label is not changed here; it follows only the model's GamePaused and GameResumed
    /// events.
    /// </summary>
    public void TriggerPauseMessage()
    {
        _pauseService.InternalGamePause();
    }

    public void TriggerResumeMessage()
    {
        _pauseService.InternalGameResume();
    }

    public void TogglePauseResume()
    {
        if (model.IsPaused)
        {
            TriggerResumeMessage();
        }
        else
        {
            TriggerPauseMessage();
        }
    }
}
