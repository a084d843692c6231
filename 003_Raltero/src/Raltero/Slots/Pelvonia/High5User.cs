/*
 * Holds a random GUID string, created once per run, as a static user id.
 */
using System;

namespace Raltero.Slots.Pelvonia
{
    public class High5User
    {
        public static readonly string userId = Guid.NewGuid().ToString();
    }
}
