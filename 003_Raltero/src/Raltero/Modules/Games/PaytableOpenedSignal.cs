/*
 * Empty marker signal for the paytable opening.
 */
namespace Raltero.Modules.Games
{
    public class PaytableOpenedSignal { }
}
