using Raltero.Slots.Audio;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.SlidingWild
{
    public class SlidingWildInstaller : MonoInstaller
    {
        [SerializeField] private GameObject slidingWildPrefab;                  // our sliding wild prefab object
        [SerializeField] SlidingWildVO slidingWildVO;                           // the ScriptableObject data (timing sync)
        [SerializeField, EnumSFX(typeof(SlidingWildSFX))] 
        AudioClipMap audioClipMap;                                              // audio for the sliding wilds, pass in an enum for the SFX property

        public override void InstallBindings()
        {
            // pass the data into the installer.  
            Container.Install<SlidingWildNormalInstaller>(new object[] { new SlidingWildConfigVO(slidingWildVO,audioClipMap) })
            ;
        }
    }
}
