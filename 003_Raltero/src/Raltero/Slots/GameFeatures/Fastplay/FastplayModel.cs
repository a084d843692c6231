/*
 * Holds an on/off fast-play flag and raises Updated with the new value every time Enabled is
 * assigned, including when the value does not change. IsFastplayCondition exposes the flag to
 * sequences. Because the getter is private, outside code reads the flag through IsEnabled. Dispose
 * removes all subscribers.
 */
using System;
using Raltero.Slots.Sequences.Conditions;
using Zenject;

namespace Raltero.Slots.GameFeatures.Fastplay
{
    public class FastplayModel : IFastplayModel, IDisposable
    {
        public event Action<bool> Updated;

        private bool enabled;
        public bool Enabled 
        { 
            private get 
            { 
                return enabled; 
            } 
            set
            {                    
                enabled = value;
                this.Updated?.Invoke (enabled);
            }
        }

        public FastplayModel ()
        {
            // Writes the field directly, so construction starts disabled without raising Updated.
            this.enabled = false;
        }

        public void ToggleFastPlay ()
        {
            // Goes through the setter, so every toggle notifies subscribers.
            this.Enabled = !this.Enabled;
        }

        public bool IsEnabled ()
        {
            return Enabled;
        }

        public void Dispose ()
        {
            this.Updated = null;
        }
    }

    public class IsFastplayCondition : ICondition
    {
        private IFastplayModel fastplayModel;
        
        [Inject]
        public void Init(IFastplayModel fastplayModel)
        {
            this.fastplayModel = fastplayModel;
        }

        public bool isMet()
        {
            return fastplayModel.IsEnabled();
        }
    }
}
