namespace Raltero.Modules.Analytics
{
    /// <summary>
    /// Trigger names the button that opened the screen.
    /// </summary>
    public class SettingsScreenOpenSignal
    {
        public string ScreenID;
        public string Trigger; // which button opened the screen?
    }

    public class SettingsButtonClickedSignal
    {
        public string ButtonID;
        public string Trigger; // which screen the button was pressed from?
    }

    /// <summary>
    /// The only settings signal without a Signal suffix.
    /// </summary>
    public class SettingsScreenClosed
    {
        public string Trigger;
    }
}
