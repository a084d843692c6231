/*
 * Declares the free medallion contract. AnyFreeMedallionAvailable returns a location name through
 * its out parameter, ShowNotification and HasFreeMedallion take a location string, and
 * ConsumeMedallion reports a long and an int on success or calls onError.
 */
using System;

namespace Raltero.Modules.FreeMedallions
{
    public interface IFreeMedallionsService
    {
        void LoadConfiguration();
        bool AnyFreeMedallionAvailable(out string locationName);
        void ShowNotification(bool queued, string locationName);
        void RemoveNotification();
        bool HasFreeMedallion(string location);
        void ConsumeMedallion(string location, Action<long, int> onComplete, Action onError);
    }
}
