/*
 * Immutable signal payload carrying the text for the win box label.
 */
namespace WildSavanna
{
    public class SetWinBoxLabelSignal
    {
        public readonly string labelText;

        public SetWinBoxLabelSignal(string labelText)
        {
            this.labelText = labelText;
        }
    }
}
