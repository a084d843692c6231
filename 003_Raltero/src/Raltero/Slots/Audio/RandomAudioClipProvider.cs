/*
 * Holds a custom inspector attribute that requires an enum type, the exception it throws when
 * given anything else, and a serializable array of voice clips from which one is picked at random.
 */
using System;
using Raltero.Slots.Logging;
using UnityEngine;

namespace Raltero.Slots.Audio
{

    public class EnumSFXAttribute : PropertyAttribute
    {
        public Type EnumType;
        
        public EnumSFXAttribute(Type enumType)
        {
            EnumType = enumType;
            // The check runs when the attribute is constructed, so a non-enum argument fails as
            // soon as the attribute is instantiated.
            if (!EnumType.IsEnum)
            {
                throw new EnumSFXRequireEnumType("The type passed needs to be an enum");
            } 
        }
    }
    
    public class EnumSFXRequireEnumType : System.Exception
    {
        public EnumSFXRequireEnumType() {}
        public EnumSFXRequireEnumType(string message) : base(message) {}
        public EnumSFXRequireEnumType(string message, System.Exception inner) : base(message, inner) {} 
    }

    [Serializable]
    public class RandomAudioClipProvider 
    {
        [SerializeField] private AudioClip[] voices;

        public AudioClip GetRandomVoice()
        {
            // Random.Range with ints excludes the upper bound, so each index from 0 to Length-1 is
            // equally likely; an empty array instead returns a new one-sample clip on each call.
            if(voices.Length > 0)
            {
                return voices[UnityEngine.Random.Range(0, voices.Length)];
            }
            return AudioClip.Create("Empty", 1, 1, 1, false);
        }
    }
}
