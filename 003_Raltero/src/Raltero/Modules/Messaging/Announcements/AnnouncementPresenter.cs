/*
 * Rotates announcement images on a view. It takes the first announcement from the service, pushes
 * its texture to the view, waits for its DisplayTime and moves to the next, stopping when the
 * service returns null. Clicking the view opens the announcements at the current one. The
 * service's delayed initialization event starts rotation if nothing is shown yet and, when on the
 * dashboard, opens the announcements once the dashboard reports idle. Dispose detaches the
 * handlers and stops both coroutines.
 */
using System;
using System.Collections;
using Frame.Utils;
using Raltero.Modules.Analytics;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Messaging.Announcements
{
  public class AnnouncementPresenter : Presenter<AnnouncementView>
  {
    public Action<Texture2D> OnAnnouncementChange;

    private IAnnouncementService _announcementService;
    private CoroutineProxy _coroutineProxy;
    private AnnouncementModel _currentAnnouncement;
    private Coroutine _waiterCoroutine;
    private Coroutine _showAnnouncementsCoroutine;
    private SignalBus _signalBus;
    private Raltero.Modules.Navigation.INavigationService _navigationService;

    [Inject]
    private void Init(IAnnouncementService announcementService, CoroutineProxy coroutineProxy, SignalBus signalBus, Raltero.Modules.Navigation.INavigationService navigationService)
    {
      _announcementService = announcementService;
      _coroutineProxy = coroutineProxy;
      _signalBus = signalBus;
      _navigationService = navigationService;

      _announcementService.DelayedInitializationEvent += DelayedInitialization;
    }

    private void DelayedInitialization()
    {
      // Acts only if rotation has not started, for example because no announcement existed when
      // the view registered.
      if (_currentAnnouncement == null)
      {
        ShowNextAnnouncement();

        if (_navigationService.CurrentLocation == Raltero.WelveTro.GrandState.DASHBOARD)
        {
          _showAnnouncementsCoroutine = _coroutineProxy.StartCoroutine(WaitToShowAnnouncements());
        }
      }
    }

    private IEnumerator WaitToShowAnnouncements()
    {
      // Polls once per frame until the dashboard is idle; the loop reads a DashboardStateControl
      // found in the scene.
      var dashboardControl = UnityEngine.Object.FindObjectOfType<DashboardStateControl>();

      while (!dashboardControl.IsIdle)
      {
        yield return new WaitForEndOfFrame();
      }
      
      _announcementService.ShowAnnouncements(_currentAnnouncement);
    }

    public override void RegisterView(AnnouncementView view)
    {
      base.RegisterView(view);

      OnAnnouncementChange += view.SetAnnouncementImage;
      view.OnClicked += ShowCurrentAnnouncement;

      // A view that registers after rotation has started gets the current texture immediately
      // instead of restarting rotation.
      if (_currentAnnouncement == null)
        ShowNextAnnouncement();
      else
        OnAnnouncementChange?.Invoke(_currentAnnouncement.Texture);
    }

    private void ShowNextAnnouncement()
    {
      if (_currentAnnouncement == null)
      {
        _currentAnnouncement = _announcementService.GetFirstAnnouncement();
      }
      else
      {
        _currentAnnouncement = _announcementService.GetNextAnnouncement(_currentAnnouncement);
      }

      // A null result ends rotation: the view receives a null texture and no further timer is
      // started.
      if (_currentAnnouncement == null)
      {
        OnAnnouncementChange?.Invoke(null);
        return;
      }

      OnAnnouncementChange?.Invoke(_currentAnnouncement.Texture);
      // Each shown announcement schedules the next one after its own DisplayTime, which forms the
      // rotation loop.
      _waiterCoroutine = _coroutineProxy.StartCoroutine(WaitForNextAnnouncement());
    }

    public void ShowCurrentAnnouncement()
    {
      // The trigger signal fires even when there is no announcement, using campaign id -1.
      _signalBus.Fire(new JumbotronTriggerSignal
      {
        CampaignId = _currentAnnouncement?.MessageFormat.Message.Campaign.Id ?? -1
      });
      
      if (_currentAnnouncement == null) return;
      _announcementService.ShowAnnouncements(_currentAnnouncement);
    }

    private IEnumerator WaitForNextAnnouncement()
    {
      yield return new WaitForSeconds(_currentAnnouncement.DisplayTime);
      _waiterCoroutine = null;
      ShowNextAnnouncement();
    }

    public override void Dispose()
    {
      base.Dispose();

      OnAnnouncementChange -= view.SetAnnouncementImage;

      _announcementService.DelayedInitializationEvent -= DelayedInitialization;
      view.OnClicked -= ShowCurrentAnnouncement;

      // Any exception from stopping is swallowed, and the handle is cleared either way.
      if (_showAnnouncementsCoroutine != null)
      {
        try
        {
          _coroutineProxy.StopCoroutine(_showAnnouncementsCoroutine);
        }
        catch
        {
          //no error handling needed. 
        }

        _showAnnouncementsCoroutine = null;
      }
      
      if (_waiterCoroutine != null)
      {
        try
        {
          _coroutineProxy.StopCoroutine(_waiterCoroutine);
        }
        catch
        {
        }
        
        _waiterCoroutine = null;
      }
    }
  }
}
