/*
 * Declares a location tracker with current and previous locations, a setter and a LocationChanged
 * event carrying two strings.
 */
using System;

namespace Raltero.Modules.Navigation
{
    public interface INavigationService
    {
        event Action<string, string> LocationChanged;
        string CurrentLocation { get; }
        string PreviousLocation { get; }
        void SetLocation(string location);
    }
}
