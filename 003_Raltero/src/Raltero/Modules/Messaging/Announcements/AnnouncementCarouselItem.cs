/*
 * Displays one announcement inside the carousel. It hands the message to a Swrve popup
 * configurator and, when the announcement asks for it, shows a countdown timer fed with start, end
 * and current times in milliseconds. The configurator's button click is relayed as this item's own
 * event. The timer's placement is rescaled from its initial layout, which is captured in Awake.
 */
using System;
using Raltero.Modules.Messaging.Swrve;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Messaging.Announcements
{
  public class AnnouncementCarouselItem : MonoBehaviour
  {
    [SerializeField]
    private SwrvePopupConfigurator swrveConfigurator;
    [SerializeField]
    private GameObject timer;
    [SerializeField]
    private TimerView timerView;
    [SerializeField]
    private Vector2Int expectedBackgroundSize;
    [SerializeField]
    private RectTransform background;

    private RectTransform _timerTransform;
    private Vector2 _timerInitialPosition;
    private Vector3 _timerInitialScale;

    public event Action ButtonClickedEvent;

    private void Awake()
    {
      swrveConfigurator.ButtonClickedEvent += ButtonClicked;

      // Captures the designed position and scale, so UpdateTimerPosition always scales from these
      // values rather than from earlier adjustments.
      _timerTransform = timer.GetComponent<RectTransform>();
      _timerInitialPosition = _timerTransform.anchoredPosition;
      _timerInitialScale = _timerTransform.localScale;
    }
    
    public void SetMessage(AnnouncementModel announcement, SwrvePopupResourceContainer resourceContainer, Action onDeeplinkCompletedCallback)
    {
      swrveConfigurator.SetMessage(announcement.MessageFormat, resourceContainer, Raltero.Services.DeepLinks.DeepLinkSource.Jumbotron, onDeeplinkCompletedCallback);

      timer.SetActive(announcement.ShowTimer);
      if (announcement.ShowTimer)
      {
        if (timerView.IsRunning)
        {
          // A running timer is stopped before it receives new values.
          timerView.Stop("");
        }
        
        timerView.UpdateValues(DateToMs(announcement.StartDate), DateToMs(announcement.EndDate), DateToMs(DateTime.UtcNow));
        UpdateTimerPosition();
      }
    }
    
    private long DateToMs(DateTime time)
    {
      // DateTime ticks are 100 nanoseconds, so dividing by 10000 gives milliseconds counted from
      // DateTime.MinValue.
      return time.Ticks / 10000;
    }

    public void Reset()
    {
      swrveConfigurator.Reset();
    }
    
    private void ButtonClicked()
    {
      // Unsubscribes itself, so the event is relayed at most once per subscription made in Awake.
      swrveConfigurator.ButtonClickedEvent -= ButtonClicked;
      ButtonClickedEvent?.Invoke();
    }

    public void UpdateTimerPosition()
    {
      // Ratio of designed to actual background width; for example, a designed width of 1000 and an
      // actual width of 500 give scale 2, which halves the timer's offset and size.
      var scale = expectedBackgroundSize.x / background.sizeDelta.x;
      
      _timerTransform.anchoredPosition = _timerInitialPosition / scale;
      _timerTransform.localScale = _timerInitialScale / scale;
    }
  }
}
