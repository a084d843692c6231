/*
 * Models a condition element whose Id is looked up in SerializableConditionsCache for its real
 * type, its parameters and its kind: composed, and, or, or not. Composed conditions keep their
 * children in SubConditions. Before saving, that tree is flattened depth-first into
 * SerializedSubconditions, where each entry carries its own reference number and its parent's.
 * After loading, the tree is rebuilt by matching parent references. The base class converts this
 * condition's own parameters, and each child's parameters travel as strings inside its entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    [Serializable]
    public class SerializableCondition : BaseSerializableSequenceElement
    {
        /// <summary>
        /// Every item must be a SerializableCondition, because the loops below cast each one.
        /// </summary>
        public List<object>                 SubConditions           = new List<object>();
        
        /// <summary>
        /// Holds a flat list of all descendants, not only the direct children.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        public List<SerializableConditionVO> SerializedSubconditions = new List<SerializableConditionVO>();

        public override string GetDescription()
        {
            return SerializableConditionsCache.GetConditionDescription(Id);
        }

        public override List<Type> GetParameterTypes()
        {
            return SerializableConditionsCache.GetConditionParamTypes(Id);
        }

        public override bool HasParameters()
        {
            return HasCondition() && IsConditionValid() && SerializableConditionsCache.HasParams(Id);
        }

        public override bool IsObsolete()
        {
            return SerializableConditionsCache.IsObsolete(Id);
        }

        public override string GetObsoleteReason()
        {
            return SerializableConditionsCache.GetObsoleteReason( Id );
        }

        public override List<string> GetParameterNames()
        {
            if (String.IsNullOrEmpty(Id) || !IsConditionValid())
            {
                return new List<string>();
            }
            return SerializableConditionsCache.GetSpkConditionParameters(Id).Select(x => x.Name).ToList();
        }

        public bool IsConditionValid()
        {
            // An empty Id counts as valid, meaning no condition has been chosen. A set Id must be
            // a key in the cache.
            return String.IsNullOrEmpty(Id) || SerializableConditionsCache.ContainsKey(Id);
        }

        public bool HasCondition()
        {
            return !String.IsNullOrEmpty(Id);
        }

        public Type GetRealType()
        {
            return SerializableConditionsCache.GetConditionType(Id);
        }

        public bool IsComposed()
        {
            return SerializableConditionsCache.IsComposed(Id);
        }

        public bool IsComposedAndOr()
        {
            return IsAnd() || IsOr(); 
        }

        public override void OnBeforeSerialize()
        {
            // Saves this condition's own parameters first, then the child tree.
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
            // Only composed conditions rewrite the list. For other conditions,
            // SerializedSubconditions keeps its old contents.
            if (IsComposed())
            {
                SerializedSubconditions.Clear();

                GenerateSerializedSubconditions(this);
            }
        }

        /// <summary>
        /// Numbers descendants depth-first, starting after reference, and returns the last number
        /// used so that siblings continue from it. Example: a root with children A (composed,
        /// holding C) and B. A gets 1 with parent 0, and C gets 2 with parent 1. The call for A
        /// returns 2, so B gets 3 with parent 0.
        /// </summary>
        private int GenerateSerializedSubconditions(SerializableCondition condition, int reference = 0)
        {
            int refCounter = reference;
            
            foreach (SerializableCondition cond in condition.SubConditions)
            {
                // A child with no Id is left out, together with any children it holds.
                if (cond.HasCondition())
                {
                    if (cond.HasParameters())
                    {
                        cond.SerializeParameters();
                    }
                    
                    refCounter++;
                    // The entry keeps the child's own SerializedParameters list object, not a
                    // copy.
                    SerializableConditionVO VO = new SerializableConditionVO(refCounter, reference, cond.Id, cond.SerializedParameters);
                    SerializedSubconditions.Add(VO);

                    if (cond.IsComposed())
                    {
                        refCounter = GenerateSerializedSubconditions(cond, refCounter);
                    }
                }
            }

            return refCounter;
        }

        private void DeserializeSubconditions()
        {
            if (IsComposed())
            {
                SubConditions.Clear();
                GenerateDeserializedSubconditions(this);
            }
        }

        /// <summary>
        /// Scans entries from indexOffset onward and attaches each one whose ParentReference equals
        /// parentReference. A nested scan can start at the parent's own index because depth-first
        /// writing puts every descendant after its parent. In the example, the root scan picks
        /// references 1 and 3, and the scan for A starts at A's entry and picks C.
        /// </summary>
        private void GenerateDeserializedSubconditions(SerializableCondition parent, int parentReference = 0, int indexOffset = 0)
        {
            for (int i = indexOffset; i < SerializedSubconditions.Count; ++i)
            {
                SerializableConditionVO subCondition = SerializedSubconditions[i];
                if (subCondition.ParentReference == parentReference)
                {
                    SerializableCondition cond = new SerializableCondition();
                    cond.Id                     = subCondition.Id;
                    // Shares the entry's string list and then parses it into Parameters.
                    cond.SerializedParameters   = subCondition.SerializedParams;
                    cond.DeserializeParameters();

                    if (cond.IsComposed())
                    {
                        cond.SubConditions      = new List<object>();
                        GenerateDeserializedSubconditions(cond, subCondition.Reference, i);
                    }
                    parent.SubConditions.Add(cond);
                }
            }
        }

        /// <summary>
        /// Finds the descendant at a 1-based depth-first position, in the same order the entries
        /// are written: in the example, 1 is A, 2 is C and 3 is B. Each child uses up one step.
        /// When a composed child's subtree does not hold the target, its whole subtree count is
        /// subtracted. Returns false, leaving targetCondition unchanged, when the position is
        /// beyond the tree.
        /// </summary>
        public bool GetConditionChildAtIndex(ref SerializableCondition targetCondition, int index)
        {
            foreach( SerializableCondition cond in SubConditions )
            {
                --index;
                if (index == 0)
                {
                    targetCondition = cond;
                    return true;
                }
                else if (cond.IsComposed())
                {
                    if(cond.GetConditionChildrenCount() >= index && cond.GetConditionChildAtIndex(ref targetCondition, index))
                    {
                        return true;
                    }
                    else
                    {
                        index -= cond.GetConditionChildrenCount();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Counts all descendants, each child plus its own subtree. A condition that is not
        /// composed counts 0.
        /// </summary>
        private int GetConditionChildrenCount()
        {
            int count = 0;
            if (IsComposed())
            {
                foreach (SerializableCondition cond in SubConditions)
                {
                    count += cond.GetConditionChildrenCount() + 1;
                }
            }

            return count;
        }

        public bool IsAnd()
        {
            return SerializableConditionsCache.IsComposedAnd( Id );
        }

        public bool IsOr()
        {
            return SerializableConditionsCache.IsComposedOr( Id );
        }

        public bool IsNot()
        {
            return SerializableConditionsCache.IsComposedNot(Id);
        }
    }

    /// <summary>
    /// One flattened tree entry: its own reference number, its parent's reference (0 for direct
    /// children of the root), the condition Id and its parameter strings. The fields are private
    /// with SerializeField, so Unity saves them while other code can only read them.
    /// </summary>
    [Serializable]
    public class SerializableConditionVO
    {
        [SerializeField]
        private int reference;
        [SerializeField]
        private int parentReference;
        [SerializeField]
        private string id;
        [SerializeField]
        private List<string> serializedParams;

        public int Reference
        {
            get { return reference; }

        }
        public int ParentReference
        {
            get { return parentReference; }
        }
        public string Id
        {
            get { return id; }
        }

        public List<string> SerializedParams
        {
            get { return serializedParams; }
        }

        public SerializableConditionVO(int reference, int parentReference, string id, List<string> serializedParams)
        {
            this.reference           = reference;
            this.parentReference     = parentReference;
            this.id                  = id;
            this.serializedParams    = serializedParams;
        }

    }
}
