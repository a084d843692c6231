/*
 * Signal carrying an integer change for a paytable click.
 */
namespace Raltero.Modules.Games
{
    public class PaytableClickedSignal
    {
        public readonly int Change;

        public PaytableClickedSignal(int change)
        {
            Change = change;
        }
    }
}
