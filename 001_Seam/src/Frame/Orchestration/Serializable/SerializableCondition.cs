/*
 * Condition node in a sequence that can nest other conditions when its registered type is composed
 * (And, Or, Not). All metadata (description, parameter types, obsolete state, composition) is
 * looked up in SerializableConditionsCache by Id and Group. Unity cannot store the runtime
 * SubConditions tree, so before serialization the tree is flattened in pre-order into
 * SerializedSubconditions, where each entry carries its own reference number and its parent's.
 * After deserialization the tree is rebuilt by matching those numbers. GetConditionChildAtIndex
 * addresses any descendant by its 1-based pre-order position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Frame.Orchestration.Serializable
{
    /// <summary>
    /// A Serializable element to be used as a Sequence's condition.
    /// </summary>
    [Serializable]
    public class SerializableCondition : BaseSerializableSequenceElement
    {
        /// <summary>
        /// Runtime tree of child conditions; each element is cast to SerializableCondition wherever
        /// it is walked.
        /// </summary>
        public List<object> SubConditions = new List<object>();

        // Having this field replaces having to implement own Inspector to serialize subconditions
        [SerializeField]
        [HideInInspector]
        public List<SerializableConditionVO> SerializedSubconditions = new List<SerializableConditionVO>();

        public override string GetDescription()
        {
            return SerializableConditionsCache.GetConditionDescription(Id, Group);
        }

        public override List<Type> GetParameterTypes()
        {
            return SerializableConditionsCache.GetParameterTypes(Id, Group);
        }

        /// <summary>
        /// The first two checks guarantee the cache holds the condition before HasParams is
        /// reached, since HasParams reads Count on a list that is null for unknown conditions.
        /// </summary>
        public override bool HasParameters()
        {
            return HasCondition() && IsConditionValid() && SerializableConditionsCache.HasParams(Id, Group);
        }

        public override bool IsObsolete()
        {
            return SerializableConditionsCache.IsObsolete(Id, Group);
        }

        public override string GetObsoleteReason()
        {
            return SerializableConditionsCache.GetObsoleteReason(Id, Group);
        }


        public override List<string> GetParameterNames()
        {
            // Returns an empty list instead of null for empty or unregistered Ids, so callers can
            // always enumerate the result.
            if (string.IsNullOrEmpty(Id) || !IsConditionValid())
            {
                return new List<string>();
            }
            
            return SerializableConditionsCache.GetConditionParameters(Id, Group).Select(x => x.Name).ToList();
        }

        public bool IsConditionValid()
        {
            // An empty Id counts as valid because there is nothing to look up; only a non-empty Id
            // missing from the cache is invalid.
            return string.IsNullOrEmpty(Id) || SerializableConditionsCache.ContainsCondition(Id, Group);
        }

        public bool HasCondition()
        {
            return !string.IsNullOrEmpty(Id);
        }

        public Type GetRealType()
        {
            return SerializableConditionsCache.GetConditionType(Id, Group);
        }

        public bool IsComposed()
        {
            return SerializableConditionsCache.IsComposed(Id, Group);
        }

        public bool IsComposedAndOr()
        {
            // Not is excluded, so this only tells the two multi-child combinators apart from
            // everything else.
            return IsAnd() || IsOr();
        }

        /// <summary>
        /// The base call stores this condition's own parameters first; then its whole subtree is
        /// flattened.
        /// </summary>
        public override void OnBeforeSerialize()
        {
            base.OnBeforeSerialize();
            SerializeSubconditions();
        }
        
        public override void OnAfterDeserialize()
        {
            base.OnAfterDeserialize();
            DeserializeSubconditions();
        }

        private void SerializeSubconditions()
        {
            // Leaf conditions keep no subtree, so their SerializedSubconditions list is left as it
            // is.
            if (!IsComposed())
            {
                return;
            }

            SerializedSubconditions.Clear();

            // ReSharper disable once RedundantArgumentDefaultValue
            GenerateSerializedSubconditions(this, 0);
        }

        /// <summary>
        /// Walks the tree in pre-order, numbering entries from 1 and recording the parent's number;
        /// the root is 0. For a root with children A, Or(B, C), D this gives A=1/0, Or=2/0, B=3/2,
        /// C=4/2, D=5/0. It returns the last number used, so siblings after a subtree continue from
        /// it.
        /// </summary>
        private int GenerateSerializedSubconditions(SerializableCondition condition, int reference = 0)
        {
            int incrementedReference = reference;

            foreach (SerializableCondition subcond in condition.SubConditions)
            {
                // A child without an Id is not written, and neither is anything below it.
                if (!subcond.HasCondition())
                {
                    continue;
                }

                if (subcond.HasParameters())
                {
                    // Parameters are serialized here so the entry captures their current values.
                    subcond.SerializeParameters();
                }

                incrementedReference++;
                var vo = new SerializableConditionVO(incrementedReference, reference, subcond.Id, subcond.Group,
                    subcond.SerializedParameters);
                SerializedSubconditions.Add(vo);

                if (subcond.IsComposed())
                {
                    // The returned value moves the counter past the whole subtree; in the example
                    // it is 4 after Or, so D gets 5.
                    incrementedReference = GenerateSerializedSubconditions(subcond, incrementedReference);
                }
            }

            return incrementedReference;
        }

        private void DeserializeSubconditions()
        {
            if (!IsComposed())
            {
                return;
            }
        
            // The tree is rebuilt from scratch, so any children held before deserialization are
            // dropped.
            SubConditions.Clear();

            GenerateDeserializedSubconditions(this);
        }


        /// <summary>
        /// Scans the flat list from indexOffset and takes only entries whose ParentReference equals
        /// parentReference. Pre-order storage puts every child after its parent, so the scan never
        /// needs to look back. The outer loop skips grandchildren because their parent number
        /// differs; each one is picked up by its own parent's recursive call.
        /// </summary>
        private void GenerateDeserializedSubconditions(SerializableCondition parent, int parentReference = 0, int indexOffset = 0)
        {
            for (int i = indexOffset; i < SerializedSubconditions.Count; i++)
            {
                SerializableConditionVO vo = SerializedSubconditions[i];
                if (vo.ParentReference != parentReference)
                {
                    continue;
                }

                var cond = new SerializableCondition()
                {
                    Id = vo.Id,
                    Group = vo.Group,
                    SerializedParameters = vo.SerializedParams
                };
                // The new condition has no cache-driven state yet, so its parameters are rebuilt
                // from the stored strings right away.
                cond.DeserializeParameters();

                if (cond.IsComposed())
                {
                    cond.SubConditions = new List<object>();
                    // Passing i itself means the child search starts at the
                    // parent's own entry.
                    GenerateDeserializedSubconditions(cond, vo.Reference, i);
                }

                parent.SubConditions.Add(cond);
            }
        }

        /// <summary>
        /// Implementation of the Depth-first traversal algorithm.
        /// </summary>
        public bool GetConditionChildAtIndex(ref SerializableCondition targetCondition, int index)
        {
            // Index is a 1-based pre-order position among descendants. With children A, Or(B, C),
            // D, the positions are A=1, Or=2, B=3, C=4, D=5. Each visited node uses up one
            // position.
            foreach (SerializableCondition cond in SubConditions)
            {
                index--;
                if (index.Equals(0))
                {
                    targetCondition = cond;
                    return true;
                }
                
                if (!cond.IsComposed())
                {
                    continue;
                }
                
                // If the target lies inside this child's subtree, the search descends with the
                // remaining index. For index 3: after A and Or the index is 1, Or holds 2
                // descendants, and the recursion lands on B.
                if (cond.GetConditionChildrenCount() >= index)
                {
                    if (cond.GetConditionChildAtIndex(ref targetCondition, index))
                    {
                        return true;
                    }

                    continue;
                }

                // Skips the whole subtree. For index 5: after A and Or the index is 3, Or's 2
                // descendants are skipped, and D then reaches 0. An index of 0 or less never
                // reaches 0 and returns false.
                index -= cond.GetConditionChildrenCount();
            }

            return false;
        }

        /// <summary>
        /// A condition will search for the the target condition in all of its sub-conditions. So it will go through its
        /// sub-conditions and count all the sub-conditions by adding them up starting at 0 and processing its value (+1),
        /// which will add up to the total of all its sub-conditions, and the processed child count of the sub-conditions
        /// of those sub-conditions, if any. This will reduce steps when moving from left to right in the
        /// Depth-first traversal recursion implemented in GetConditionChildAtIndex.
        /// </summary>
        /// <returns></returns>
        private int GetConditionChildrenCount()
        {
            // Counts all descendants, not just direct children; Or(B, C) gives 2, and the example
            // root gives 1 + 3 + 1 = 5. A leaf gives 0.
            int subCondCount = 0;
            
            if (!IsComposed())
            {
                return subCondCount;
            }
            
            foreach (SerializableCondition subCond in SubConditions)
            {
                subCondCount += subCond.GetConditionChildrenCount() + 1;
            }

            return subCondCount;
        }

        public bool IsAnd()
        {
            return SerializableConditionsCache.IsComposedAnd(Id, Group);
        }

        public bool IsOr()
        {
            return SerializableConditionsCache.IsComposedOr(Id, Group);
        }

        public bool IsNot()
        {
            return SerializableConditionsCache.IsComposedNot(Id, Group);
        }
    }
}
