/*
 * Input for AnnouncementCarousel.SetParams: the UI camera, the announcement list, the starting
 * index, and a callback invoked when an item's deep link completes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Modules.Messaging.Announcements
{
  public class AnnouncementCarouselParameters
  {
    public Camera UICamera;
    public List<AnnouncementModel> Announcements;
    public int FirstAnnouncement = 0;
    public Action OnCloseCallback;
  }
}
