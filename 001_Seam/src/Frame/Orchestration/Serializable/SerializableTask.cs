/*
 * One serialized step of a sequence. It is either a nested sequence (IdSequence set) or a task
 * type looked up in SerializableTaskCache by Id and Group, and it may carry an abort delegate id,
 * a condition and an after-task index. The injector uses its query methods to choose how the step
 * is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Frame.Orchestration.Serializable
{
    [Serializable]
    public class SerializableTask : BaseSerializableSequenceElement
    {
        public SerializableSequence IdSequence;
        public string AbortTaskId;
        public string DeletedAfterTaskName;
        /// <summary>
        /// -1 means no after-task, and values &gt;= 0 are positions in the owning sequence's task
        /// list. HAD_AN_AFTER_TASK (-2) marks an entry whose after-task is gone and makes IsValid
        /// return false.
        /// </summary>
        public int AfterTaskIndex = -1;
        public static int HAD_AN_AFTER_TASK = -2;
        public SerializableCondition Condition = new SerializableCondition();

        public bool HadAnAfterTask()
        {
            return AfterTaskIndex == HAD_AN_AFTER_TASK;
        }

        public override string GetDescription()
        {
            return SerializableTaskCache.GetTaskDescription(Id, Group);
        }

        public override bool HasParameters()
        {
            // Short-circuiting means HasParam is reached only for a non-empty Id on an entry that
            // passes IsValid.
            return !String.IsNullOrEmpty(Id) && IsValid() && SerializableTaskCache.HasParam(Id, Group);
        }

        public override bool IsObsolete()
        {
            return !IsTaskSequence() && SerializableTaskCache.IsObsolete(Id, Group);
        }

        public override string GetObsoleteReason()
        {
            return SerializableTaskCache.GetObsoleteReason(Id, Group);
        }

        public override List<string> GetParameterNames()
        {
            if (String.IsNullOrEmpty(Id))
            {
                return new List<string>();
            }

            // An unknown task gives null from GetTaskParameters, which becomes an empty list here.
            return SerializableTaskCache.GetTaskParameters(Id, Group)?.Select(x => x.Name).ToList() ?? new List<string>();
        }

        public override List<Type> GetParameterTypes()
        {
            // Returns null both for an unknown task and for a task with no Parameter attributes.
            return SerializableTaskCache.GetParameterTypes(Id, Group);
        }

        public bool IsTaskSequence()
        {
            return IdSequence != null;
        }

        public bool IsTaskDelegate()
        {
            // True only for a non-empty Id, no nested sequence, a type registered in the cache,
            // and that type deriving from MulticastDelegate.
            return !String.IsNullOrEmpty(Id) && IdSequence == null && SerializableTaskCache.ContainsTask(Id, Group) &&
                   SerializableTaskCache.IsTaskADelegate(Id, Group);
        }

        public bool HasTaskAbortDelegate()
        {
            return !String.IsNullOrEmpty(AbortTaskId);
        }

        public bool IsTaskIdValid()
        {
            // && binds tighter than ||, so a nested sequence is valid whatever its Id holds.
            return IsTaskSequence() || !String.IsNullOrEmpty(Id) && SerializableTaskCache.ContainsTask(Id, Group);
        }

        public bool IsAbortTaskValid()
        {
            // An empty abort id counts as valid; a non-empty one must be registered in the same
            // group.
            return IsTaskSequence() || String.IsNullOrEmpty(AbortTaskId) ||
                   SerializableTaskCache.ContainsTask(AbortTaskId, Group);
        }

        public bool IsValid()
        {
            return IsTaskIdValid() && IsAbortTaskValid() && Condition.IsConditionValid() && !HadAnAfterTask();
        }

        public Type GetRealTaskType()
        {
            return SerializableTaskCache.GetTaskType(Id, Group);
        }

        public bool HasAfterTask()
        {
            return AfterTaskIndex > -1;
        }

        public bool IsAsyncDelegate()
        {
            return !String.IsNullOrEmpty(Id) && SerializableTaskCache.IsAsyncDelegate(Id, Group);
        }

        public Type GetRealAbortTaskType()
        {
            return SerializableTaskCache.GetTaskType(AbortTaskId, Group);
        }

        public string GetLabelId()
        {
            if (IsTaskSequence())
            {
                return IdSequence.id;
            }

            return Id;
        }
    }
}
