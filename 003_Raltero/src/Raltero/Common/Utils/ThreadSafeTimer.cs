/*
 * Declares a class with no members, so it has no state or behavior.
 */
using UniRx;

namespace Raltero.Common.Utils
{
    public class ThreadSafeTimer 
    {
    
    }
}
