/*
 * Publishes the paytable open button's enabled state as a bool through EnabledUpdated.
 */
namespace Raltero.Slots.GameFeatures.Paytable {
    using System;
    
    public interface IPaytableOpenButtonPM {
        event Action<bool> EnabledUpdated;
    }
}
