/*
 * Keeps the current and previous location names and raises LocationChanged with (previous,
 * current) on every set.
 */
using System;
using Zenject;

namespace Raltero.Modules.Navigation
{
    public class NavigationService : INavigationService
    {
        public event Action<string, string> LocationChanged;
        
        public string CurrentLocation { get; private set; }

        public string PreviousLocation { get; private set; }
        
        public void SetLocation(string location)
        {
            // Previous is captured before current is overwritten, so on the first call it becomes
            // null; setting the same location twice still fires the event.
            PreviousLocation = CurrentLocation;
            
            CurrentLocation = location;
            
            LocationChanged?.Invoke(PreviousLocation, CurrentLocation);
        }
    }
}
