/*
 * Declares an announcement service. It loads announcements with a completion callback, steps from
 * GetFirstAnnouncement through GetNextAnnouncement on the current item, shows from a given first
 * item and logs each shown one. Events report closing and delayed initialization.
 */
using Frame.Analytics;
using System;

namespace Raltero.Modules.Messaging
{
    public interface IAnnouncementService
    {
        void LoadAnnouncements(Action onComplete);
        AnnouncementModel GetFirstAnnouncement();
        AnnouncementModel GetNextAnnouncement(AnnouncementModel currentAnnouncement);
        void ShowAnnouncements(AnnouncementModel firstAnnouncement);
        void LogAnnouncementShown(AnnouncementModel announcement);
        event Action AnnouncementsClosedEvent;
        event Action DelayedInitializationEvent;
        int AnnouncementCount { get; }
    }
}
