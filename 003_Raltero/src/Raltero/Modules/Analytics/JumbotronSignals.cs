/*
 * Holders for jumbotron analytics. Every class inherits CampaignId from JumbotronBaseSignal, and
 * the swipe, button and config-failure classes each add one string.
 */
namespace Raltero.Modules.Analytics
{
    public class JumbotronBaseSignal
    {
        public int CampaignId;
    }

    public class JumbotronTriggerSignal : JumbotronBaseSignal { }
    public class JumbotronShowSignal : JumbotronBaseSignal { }
    
    public class JumbotronSwipeSignal : JumbotronBaseSignal
    {
        public string ActionID; // left/right
    }

    public class JumbotronButtonClickedSignal : JumbotronBaseSignal
    {
        public string buttonName; // action button or PrivacyPolicy button
    }
    
    public class JumbotronClosedSignal : JumbotronBaseSignal { }

    /// <summary>
    /// Derives from JumbotronBaseSignal, so a configuration failure is also reported with a
    /// CampaignId.
    /// </summary>
    public class AnnouncementConfigFailSignal : JumbotronBaseSignal
    {
        public string uiElement;
    }
}
