/*
 * Serialized task entry in a sequence. It is either a nested SerializableSequence, when IdSequence
 * is set, or a task id resolved through SerializableTaskCache. It also carries an optional abort
 * task, a condition and an after-task link. Description, parameters and obsolete state are looked
 * up from the cache by id, and validity checks combine cache lookups with the sequence case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    [Serializable]
    public class SerializableTask : BaseSerializableSequenceElement
    {
        /// <summary>
        /// Marker value for AfterTaskIndex, distinct from -1, which means no link; any entry
        /// carrying it fails IsValid.
        /// </summary>
        public static int HAD_AN_AFTER_TASK = -2;

        public SerializableSequence IdSequence;
        public string AbortTaskId;

        public int AfterTaskIndex = -1;
        public string DeletedAfterTaskName;
        
        public SerializableCondition Condition = new SerializableCondition();

        public bool HadAnAfterTask()
        {
            return AfterTaskIndex == HAD_AN_AFTER_TASK;
        }

        public override string GetDescription()
        {
            return SerializableTaskCache.GetTaskDescription(Id);
        }

        public override bool HasParameters()
        {
            // For a plain task, IsValid confirms the id is registered before HasParam reads its
            // parameter list.
            return !string.IsNullOrEmpty(Id) && IsValid() && SerializableTaskCache.HasParam(Id);
        }

        public override bool IsObsolete()
        {
            // Sequence entries are never reported obsolete.
            return !IsTaskSequence() && SerializableTaskCache.IsObsolete(Id);
        }

        public override string GetObsoleteReason()
        {
            return SerializableTaskCache.GetObsoleteReason(Id);
        }

        public override List<string> GetParameterNames()
        {
            if (string.IsNullOrEmpty(Id))
            {
                return new List<string>();
            }

            // Returns an empty list, never null, for an empty or unknown id.
            return SerializableTaskCache.GetSPKTaskParameters(Id)?.Select(x => x.Name).ToList() ?? new List<string>();
        }

        public override List<Type> GetParameterTypes()
        {
            return SerializableTaskCache.GetParameterTypes(Id);
        }

        public bool IsTaskSequence()
        {
            return IdSequence != null;
        }

        public bool IsTaskDelegate()
        {
            // ContainsTask is checked first because IsTaskADelegate indexes the map directly and
            // would throw for an unknown id.
            return !string.IsNullOrEmpty(Id) && IdSequence == null && SerializableTaskCache.ContainsTask(Id) && Raltero.Slots.GameStates.SerializableConfig.SerializableTaskCache.IsTaskADelegate(Id);
        }

        public bool HasTaskAbortDelegate()
        {
            return !string.IsNullOrEmpty(AbortTaskId);
        }

        public bool IsTaskIdValid()
        {
            // && binds tighter than ||, so a sequence entry is valid whatever its Id holds.
            return IsTaskSequence() || !string.IsNullOrEmpty(Id) && SerializableTaskCache.ContainsTask(Id);
        }

        public bool IsAbortTaskValid()
        {
            // An empty AbortTaskId counts as valid, which makes the abort task optional.
            return IsTaskSequence() || string.IsNullOrEmpty(AbortTaskId) || SerializableTaskCache.ContainsTask(AbortTaskId);
        }

        public bool IsValid()
        {
            return IsTaskIdValid() && IsAbortTaskValid() && Condition.IsConditionValid() && !HadAnAfterTask();
        }

        public Type GetRealTaskType()
        {
            return SerializableTaskCache.GetTaskType(Id);
        }

        public bool HasAfterTask()
        {
            return AfterTaskIndex > -1;
        }

        public bool IsAsyncDelegate()
        {
            return !string.IsNullOrEmpty(Id) && SerializableTaskCache.IsAsyncDelegate(Id);
        }

        public Type GetRealAbortTaskType()
        {
            return SerializableTaskCache.GetTaskType(AbortTaskId);
        }

        public string GetLabelId()
        {
            if (IsTaskSequence())
            {
                return IdSequence.id;
            }
            else
            {
                return Id;
            }
        }
    }
}
