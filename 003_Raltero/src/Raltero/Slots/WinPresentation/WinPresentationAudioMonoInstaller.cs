/*
 * Passes the inspector-set sfx list to WinPresentationAudioInstaller, which binds
 * WinAudioController.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation
{
    public class WinPresentationAudioMonoInstaller : MonoInstaller
    {
        public override void InstallBindings()
        { 
            Container.Install<WinPresentationAudioInstaller>(new object[] { sfx });
        }

        [SerializeField]
        private List<WinAudioId> sfx;
    }
}
