/*
 * Shows a given int number of lions and exposes a Completed event.
 */
using System;

namespace WildSavanna
{
    public interface ILionStampedeExecutor
    {
        void ShowLions(int count);
        event Action Completed;
    }
}
