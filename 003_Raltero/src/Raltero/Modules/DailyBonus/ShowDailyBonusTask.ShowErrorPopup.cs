namespace Raltero.Modules.DailyBonus
{
    public partial class ShowDailyBonusTask
    {
        /// <summary>
        /// A failed config or bonus fetch drops the spinner, tells the player, and completes the
        /// task when the dialog closes so startup carries on without the bonus.
        /// </summary>
        private void ShowErrorPopup()
        {
            _screenManager.HideSpinner();
            _popupService.ShowMessageDialog("Oops", "We couldn't load your daily bonus, please try again later.", "OK", Complete);
        }
    }
}
