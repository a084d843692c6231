/*
 * Binds the hot reel services and defines HotReelConfig, the shared state that turns grid id
 * digits into an ordered list of hot reel numbers. HotReelsTask passes the digit characters to
 * setHotReelIds. For one digit the result is that digit. For several digits a random reveal
 * pattern from HotWildReelReveal sets the order: letters A to E pick the first to fifth digit.
 * ShowHotReelTask and HotReelAnimatorView read the result, and cleanUp empties it.
 */
using Raltero.Slots.Audio;
using Zenject;
using System.Collections.Generic;
using UnityEngine;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{

    public class HotReelInstaller : Installer
    {
        private AudioClipMap _hotReelAudio;
        private HotReelConfig _hotReelConfig;

        public HotReelInstaller(HotReelConfig hotReelConfig)
        {
            _hotReelAudio = hotReelConfig.HotReelSounds;
            _hotReelConfig = hotReelConfig;
        }

        public override void InstallBindings()
        {
            // Installs the clips of the HotReelAudio map into the container.
            AudioMapUtils.InstallAudio(
                Container,
                _hotReelAudio.GetValues<HotReelAudio>());

           // One instance is bound, so the condition, the tasks and the view all share the same
           // hot reel state.
           Container.Bind<HotReelConfig>().FromInstance(_hotReelConfig);
           Container.BindInterfacesTo<ToasterHighlightPresenter>().AsSingle();
           Container.BindInterfacesAndSelfTo<ClearWildSymbols>().AsSingle();
        }
        
    }

    [System.Serializable]
    public class HotReelAnimationConfig
    {
        /// <summary>
        /// Each string is a reveal pattern of letters A–E.
        /// </summary>
        public List<string> HotReelConfigList = new List<string>();
    }

    public class HotReelConfig
    {
        [SerializeField]
        [global::Raltero.Slots.Audio.EnumSFX(typeof(HotReelAudio))]
        public AudioClipMap HotReelSounds;
        [SerializeField]
        public string HotWildSymbolId;
        [SerializeField]
        public List<HotReelAnimationConfig> HotWildReelReveal = new List<HotReelAnimationConfig>();
        private List<char> _ids = new List<char>();
        /// <summary>
        /// Set by HasAnyHotReelsCondition.
        /// </summary>
        private bool isMet;
        /// <summary>
        /// One-based reel numbers in reveal order.
        /// </summary>
        private List<int> hotReelIndexIds = new List<int>();
        private List<int> hotReelIndexIdsTemp = new List<int>();
       
        public HotReelConfig(AudioClipMap hotReelAudio, string hotWildSymbolId, List<HotReelAnimationConfig> HotWildReelReveal)
        {
            HotReelSounds = hotReelAudio;
            HotWildSymbolId = hotWildSymbolId;
            this.HotWildReelReveal = HotWildReelReveal;
        }

        public void setHotReelIds(List<char> reels)
        {
            _ids = reels;
            calculateReels();
        }

        public List<int> getHotReelsIds()
        {
           // Returns the live list, not a copy, so holders see later Clear calls.
           return hotReelIndexIds;
        }

        public void setHotReelCondition(bool isValue)
        {
            isMet = isValue;
        }

        public bool getHotReelCondition()
        {
            return isMet;
        }
        
        public string getHotWildSymbolId()
        {
            return HotWildSymbolId;
        }

        public void cleanUp()
        {
            hotReelIndexIds.Clear();
        }

        private void calculateReels()
        {
            // A new list each time, so a list handed out earlier keeps its contents. The
            // single-digit branch below, however, hands out hotReelIndexIdsTemp itself, which the
            // next call's Clear empties.
            hotReelIndexIds = new List<int>();
            hotReelIndexIdsTemp.Clear();
            System.Random random = new System.Random();

            foreach (var x in _ids)
            {
                // Turns a digit character into its number: '3' becomes 3. A non-digit gives -1.
                var value = (int)char.GetNumericValue(x);
                hotReelIndexIdsTemp.Add(value);
            }

            if (_ids.Count == 1)
            {
                hotReelIndexIds = hotReelIndexIdsTemp;
            }

            if(_ids.Count > 1)
            {
                // The number of digits picks the pattern set: two digits use entry 0 and five use
                // entry 3, so HotWildReelReveal needs one entry per possible count above one.
                var index = _ids.Count - 2;
                string key = HotWildReelReveal[index].HotReelConfigList[random.Next(0, HotWildReelReveal[index].HotReelConfigList.Count)];
               
                // Example: digits "25" give temp [2, 5], and pattern "BA" gives [5, 2]. Letters
                // other than A–E are skipped, and a pattern may only use letters that index
                // existing digits.
                for (int i = 0; i < key.Length; i++)
                {
                    switch ((key[i]))
                    {
                        case 'A':
                            hotReelIndexIds.Add(hotReelIndexIdsTemp[0]);
                            break;

                        case 'B':
                            hotReelIndexIds.Add(hotReelIndexIdsTemp[1]);
                            break;

                        case 'C':
                            hotReelIndexIds.Add(hotReelIndexIdsTemp[2]);
                            break;

                        case 'D':
                            hotReelIndexIds.Add(hotReelIndexIdsTemp[3]);
                            break;

                        case 'E':
                            hotReelIndexIds.Add(hotReelIndexIdsTemp[4]);
                            break;
                    }
                   
                }
            }
        }
    }
}
