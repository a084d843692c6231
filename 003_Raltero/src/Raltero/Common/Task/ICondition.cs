/*
 * Single predicate, isMet, that reports whether a condition holds.
 */
namespace Raltero.Common.Task
{
    public interface ICondition
    {
        bool isMet();
    }
}
