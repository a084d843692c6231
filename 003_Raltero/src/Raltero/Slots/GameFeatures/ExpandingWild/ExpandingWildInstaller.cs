/*
 * Scene installer that packs its serialized audio map, prefab and tuning values into one
 * ExpandingWildConfigVO and hands it to ExpandingWildNormalInstaller as that installer's
 * constructor argument.
 */
using Raltero.Slots.Audio;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.ExpandingWild
{
    public class ExpandingWildInstaller : MonoInstaller
    {
        [SerializeField]
        [EnumSFX(typeof(ExpandingWildAudio))]
        private AudioClipMap audioClips;
        
        [SerializeField]
        private GameObject ExpandingWildPrefab;

        [SerializeField]
        private ExpandingWildVO expandingWildVO;
        
        public override void InstallBindings()
        {
            Container.Install<ExpandingWildNormalInstaller>(new object[] { new ExpandingWildConfigVO(audioClips, ExpandingWildPrefab, expandingWildVO) });
        }
    }
}
