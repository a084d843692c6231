/*
 * Declares serializable configuration types; ProgressionsConfig holds one DefaultId string that
 * Unity serializes.
 */
using System;
using UnityEngine;
using Frame.Utils;

namespace Frame.Progressions
{
    [Serializable]
    public class ProgressionMapsConfig:ServiceConfig
    {
       
    }

    [Serializable]
    public class ProgressionsConfig
    {
        [SerializeField]
        public string DefaultId;
     
    }

}
