using System;
using System.Collections.Generic;
using Raltero.Slots.Logging;
using Zenject;

namespace Raltero.Slots.Audio
{
    /// <summary>
    /// Small helper class for registering audio clips.  This gets instantiated when a composite root
    /// is Init'd.  Once instantiated, using Zenject injection, we fill up the AudioClipModel with all
    /// of the AudioClip ->Enum pairs.
    /// </summary>
    public class AudioRegistration : IInitializable
    {
        // signings and dependencies
        [InjectOptional]
        private List<AudioSet> audioSets;
        [Inject]
        private IAudioClipModel audioModel;

        /// <summary>
        /// Iterate through all of the installed AudioSets and cache them in the AudioClipModel.
        /// </summary>
        public void Initialize()
        {
            // The optional list is left null if no AudioSet was bound, so there is nothing to register.
            if (audioSets == null)
            {
                return;
            }

            foreach (AudioSet audioSet in audioSets)
            {
                audioModel.RegisterPair(audioSet.pairs);
            }

            // The sets are cleared once their clips are in the model, since the model now holds
            // them.
            audioSets.Clear();
        }
    }
}
