/*
 * Serializable pair of an id and a message template, editable in the Unity inspector.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.InformationPhase.StatusMessages.Data
{
    [Serializable]
    public class StatusMessageConfig
    {
        [SerializeField] public string id;
        [SerializeField] public string messageTemplate;
    }
}
