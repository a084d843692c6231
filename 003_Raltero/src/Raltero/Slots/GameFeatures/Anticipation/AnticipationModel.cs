/*
 * Holds the anticipation configurations, the audio loop flag and a playing flag that other code
 * sets and reads back through IsPlaying.
 */
using System.Collections.Generic;

namespace Raltero.Slots.GameFeatures.Anticipation
{
    public class AnticipationModel : IAnticipationModel
    {
        private List<AnticipationConfiguration> anticipationConfigurations;
        /// <summary>
        /// Anyone can write the flag, but the getter is private, so outside code reads it only
        /// through IsPlaying().
        /// </summary>
        public bool Playing { private get; set; }
        public bool AnticipationAudioClipLooped { get; private set; }
        
        public bool IsPlaying()
        {
            return Playing;
        }

        public List<AnticipationConfiguration> AnticipationConfigurations => anticipationConfigurations;

        public AnticipationModel(List<AnticipationConfiguration> anticipationConfigurations, bool anticipationAudioClipLooped)
        {
            // The list is kept by reference, so it is the same list the installer received.
            this.anticipationConfigurations = anticipationConfigurations;
            AnticipationAudioClipLooped = anticipationAudioClipLooped;
        }
    }
}
