/*
 * Empty marker signal for the paytable closing.
 */
namespace Raltero.Modules.Games
{
    public class PaytableClosedSignal { }
}
