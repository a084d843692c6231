/*
 * A single predicate, isMet, which IConditionalSequence attaches to tasks.
 */
using UnityEngine;

namespace Frame.Orchestration
{
    public interface ICondition
    {
        bool isMet();
    }
}
