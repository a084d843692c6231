/*
 * Shows a set of announcements as a swipeable carousel popup. One item holds the main message, and
 * the items around it are filled with the neighbouring announcements in wrap-around order.
 * SetParams receives the list and the starting index, populates every item and fires a show
 * signal. Swipes and button presses only add to a pending step count. Update applies one step each
 * time the animator is idle: it moves the main index, repopulates all items and fires the matching
 * animation trigger. Closing dismisses the current main message, resets every item and frees the
 * shared resource container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Frame.ScreenManagement;
using Raltero.Modules.Analytics;
using Raltero.Modules.Messaging.Swrve;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;
using Debug = UnityEngine.Debug;

namespace Raltero.Modules.Messaging.Announcements
{
  public class AnnouncementCarousel : PopupScreenView
  {
    [SerializeField]
    private Canvas canvas3D;
    [SerializeField]
    private string idleStateName;

    [Header("Animations")]
    [SerializeField]
    private string showNextTrigger = "ShowNext";
    [SerializeField]
    private string showPreviousTrigger = "ShowPrevious";

    [Header("Announcements")]
    [SerializeField]
    private AnnouncementCarouselItem mainAnnouncement;

    [SerializeField]
    private List<AnnouncementCarouselItem> sortedAnnouncementItems;

    [SerializeField]
    private GameObject carouselButtons;

    [SerializeField]
    private GameObject backgroundShadow;

    /// <summary>
    /// One container is shared by all items and freed once, in ClosePopup.
    /// </summary>
    private SwrvePopupResourceContainer _resourceContainer = new SwrvePopupResourceContainer();
    private AnnouncementCarouselParameters _parameters;

    /// <summary>
    /// Index into the announcements list of the message shown on mainAnnouncement.
    /// </summary>
    private int mainMessageIndex = 0;
    /// <summary>
    /// Pending carousel steps, where positive means forward and negative means backward; swipes add
    /// to it and Update consumes one step per idle period, so quick repeated swipes queue up.
    /// </summary>
    private int requestedIndexOffset = 0;
    private Vector2 _startDragPosition;

    private IAnnouncementService _announcementService;

    private SignalBus _signalBus;

    [Inject]
    void Init(IAnnouncementService announcementService, SignalBus signalBus)
    {
      _announcementService = announcementService;
      _signalBus = signalBus;
    }

    private void Awake()
    {
      // Pressing the main item's button begins closing the whole carousel.
      mainAnnouncement.ButtonClickedEvent += StartClosePopup;
    }

    public override void SetParams(object paramsObject)
    {
      // Expects an AnnouncementCarouselParameters instance; the following lines use the result
      // directly.
      _parameters = paramsObject as AnnouncementCarouselParameters;
      
      canvas3D.worldCamera = _parameters.UICamera;

      // With a single announcement, the navigation buttons and every item except the main one are
      // hidden.
      var onlyOneAnnouncement = _parameters.Announcements.Count == 1;
      carouselButtons.SetActive(!onlyOneAnnouncement);
      sortedAnnouncementItems.FindAll(t => t != mainAnnouncement).ForEach(t => t.gameObject.SetActive(!onlyOneAnnouncement));
      
      mainMessageIndex = _parameters.FirstAnnouncement;
      PopulateAnnouncements();

      _signalBus.Fire(new JumbotronShowSignal
      {
        CampaignId = _parameters.Announcements[mainMessageIndex].MessageFormat.Message.Campaign.Id
      });
    }

    private void PopulateAnnouncements()
    {
      // The position of mainAnnouncement in sortedAnnouncementItems splits the slots: those after
      // it get following announcements and those before it get preceding ones.
      var index = sortedAnnouncementItems.IndexOf(mainAnnouncement);

      mainAnnouncement.Reset();
      mainAnnouncement.SetMessage(_parameters.Announcements[mainMessageIndex], _resourceContainer, () => { _parameters.OnCloseCallback?.Invoke(); });
      _announcementService.LogAnnouncementShown(_parameters.Announcements[mainMessageIndex]);
      
      var announcementsDimention = _parameters.Announcements.Count;
      
      // Slots after the main one get main+1, main+2 and so on, wrapped by the list count; for
      // example, with 3 announcements and main index 0, the next slots get (3+0+1)%3=1, then
      // (3+0+2)%3=2.
      var offset = 1;
      for (var nextIndex = index + 1; nextIndex < sortedAnnouncementItems.Count; nextIndex++)
      {
        sortedAnnouncementItems[nextIndex].Reset();
        sortedAnnouncementItems[nextIndex].SetMessage(_parameters.Announcements[(announcementsDimention + mainMessageIndex + offset) % announcementsDimention], _resourceContainer, () => { _parameters.OnCloseCallback?.Invoke(); });
        offset++;
      }

      // Slots before the main one count backwards; with the same numbers they get (3+0-1)%3=2,
      // then (3+0-2)%3=1.
      offset = -1;
      for (var previousIndex = index - 1; previousIndex >= 0; previousIndex--)
      {
        sortedAnnouncementItems[previousIndex].Reset();
        sortedAnnouncementItems[previousIndex].SetMessage(_parameters.Announcements[Math.Abs((announcementsDimention + mainMessageIndex + offset) % announcementsDimention)], _resourceContainer, () => { _parameters.OnCloseCallback?.Invoke(); });
        offset--;
      }
    }

    private void Update()
    {
      var currentInAnimationName = Animator.GetCurrentAnimatorStateInfo(0);

      // Steps are applied only when layer 0 is in the idle state and not transitioning, so each
      // animation finishes before the next step starts.
      if (currentInAnimationName.IsName(idleStateName))
      {
        if (!Animator.IsInTransition(0))
        {
          if (requestedIndexOffset < 0)
          {
            // Content is repopulated before the trigger fires, so the animation plays over the
            // already rotated items.
            RotateAnnouncements(-1);
            requestedIndexOffset++;
          
            Animator.SetTrigger(showPreviousTrigger);
          }
          else if (requestedIndexOffset > 0)
          {
            RotateAnnouncements(1);
            requestedIndexOffset--;
          
            Animator.SetTrigger(showNextTrigger);
          }  
        }
      }
    }

    private void RotateAnnouncements(int offset)
    {
      // Wraps the index; for example, 4 announcements, main 3 and offset 1 give (4+3+1)%4=0.
      mainMessageIndex = Mathf.Abs((_parameters.Announcements.Count + mainMessageIndex + offset) % _parameters.Announcements.Count);
      PopulateAnnouncements();
    }

    public void ShowNext()
    {
      // The gate uses the service's announcement count rather than the carousel's parameter list.
      if (_announcementService.AnnouncementCount < 2)
        return;

      _signalBus.Fire(new JumbotronSwipeSignal
      {
        ActionID = "switch right",
        CampaignId = _parameters.Announcements[mainMessageIndex].MessageFormat.Message.Campaign.Id
      });
      
      requestedIndexOffset += 1;
    }

    public void ShowPrevious()
    {
      if (_announcementService.AnnouncementCount < 2)
        return;
      
      _signalBus.Fire(new JumbotronSwipeSignal
      {
        ActionID = "switch left",
        CampaignId = _parameters.Announcements[mainMessageIndex].MessageFormat.Message.Campaign.Id
      });

      requestedIndexOffset -= 1;
    }

    public void StartDrag(BaseEventData data)
    {
      var pointerEventData = data as PointerEventData;
      _startDragPosition = pointerEventData.position;
    }
    
    public void EndDrag(BaseEventData data)
    {
      // Only horizontal movement counts. A leftward drag (negative delta) moves to the next
      // announcement; anything else, including a zero delta that Mathf.Sign reports as positive,
      // moves to the previous one.
      var swipeDelta = ((PointerEventData) data).position.x - _startDragPosition.x;
      var sign = Mathf.Sign(swipeDelta);
      if (sign < 0)
      {
        ShowNext();
      }
      else
      {
        ShowPrevious();
      }
    }

    public override void ClosePopup()
    {
      if (backgroundShadow != null)
      {
        backgroundShadow.SetActive(false);  
      }
      
      _signalBus.Fire(new JumbotronClosedSignal
      {
        CampaignId = _parameters.Announcements[mainMessageIndex].MessageFormat.Message.Campaign.Id
      });
      // Removes the handler that Awake subscribed.
      mainAnnouncement.ButtonClickedEvent -= StartClosePopup;

      // Only the message currently on the main item is reported to the Swrve listener and
      // dismissed.
      var announcement = _parameters.Announcements[mainMessageIndex].MessageFormat;
      SwrveComponent.Instance.SDK.config.InAppMessageListener.OnDismiss(announcement);
      announcement.Dismiss();
      
      foreach (var item in sortedAnnouncementItems)
      {
        item.Reset();
      }

      // Resources are freed after every item has been reset, and then the base class closes the
      // popup.
      _resourceContainer.FreeResources();
      base.ClosePopup();
    }
  }
}
