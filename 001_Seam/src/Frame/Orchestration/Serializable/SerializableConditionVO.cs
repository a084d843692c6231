/*
 * Flat, Unity-serializable record of one nested condition: its pre-order reference number, its
 * parent's number (0 for the top-level condition), its Id and Group, and its parameters already
 * turned into strings. SerializableCondition writes and reads these to store its tree.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Frame.Orchestration.Serializable
{
    [Serializable]
    public class SerializableConditionVO
    {
        [SerializeField] private int reference;
        [SerializeField] private int parentReference;
        [SerializeField] private string id;
        [SerializeField] private string group;
        [SerializeField] private List<string> serializedParams;

        public int Reference { get { return reference; } }
        public int ParentReference { get { return parentReference; } }
        public string Id { get { return id; } }
        public string Group { get { return group; } }
        public List<string> SerializedParams { get { return serializedParams; } }

        public SerializableConditionVO(int reference, int parentReference, string id, string group, List<string> serializedParams)
        {
            this.reference = reference;
            this.parentReference = parentReference;
            this.id = id;
            this.group = group;
            this.serializedParams = serializedParams;
        }
    }
}
