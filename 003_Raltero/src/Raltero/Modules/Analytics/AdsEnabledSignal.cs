/*
 * Marker class with no fields; its type alone carries the message.
 */
namespace Raltero.Modules.Analytics
{
    public class AdsEnabledSignal
    {
    }
}
