/*
 * Converts inspector substitution symbols into SubstitutionVO lists and binds a single
 * SubstitutionConfigProvider built from them, with the provider's IFreeSpinsModel taken from the
 * container. SubstitutionInstallerConfigVO carries the raw lists over from
 * SubstitutionSymbolInstaller, and SubstitutionSymbol is the serializable entry for one symbol.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Symbols
{
    public class SubstitutionSymbolNormalInstaller : Installer
    {
        private List<SubstitutionSymbol> substitutionSymbols;
        private List<SubstitutionSymbol> frespinsSubstitutionSymbols;

        /// <summary>
        /// Zenject supplies config from the extra arguments passed to Container.Install.
        /// </summary>
        public SubstitutionSymbolNormalInstaller(SubstitutionInstallerConfigVO config)
        {
            substitutionSymbols = config.substitutionList;
            frespinsSubstitutionSymbols = config.freespinsSubstitutionList;
        }

        public override void InstallBindings()
        {
            List<SubstitutionVO> subtitutionList = new List<SubstitutionVO>();
            List<SubstitutionVO> freespinsSubstitutionList = new List<SubstitutionVO>();

            foreach (SubstitutionSymbol substitutionSymbol in substitutionSymbols)
            {
                // Each entry keeps its name, substitution name and multiplier; the third and fifth
                // constructor arguments are fixed at 0 and (-1, -1) for every entry.
                subtitutionList.Add(new SubstitutionVO(substitutionSymbol.name, substitutionSymbol.substitutionName, 0, substitutionSymbol.multiplier, new Vector2(-1, -1)));
            }

            foreach (SubstitutionSymbol substitutionSymbol in frespinsSubstitutionSymbols)
            {
                freespinsSubstitutionList.Add(new SubstitutionVO(substitutionSymbol.name, substitutionSymbol.substitutionName, 0, substitutionSymbol.multiplier, new Vector2(-1, -1)));
            }


            // Both arguments are List<SubstitutionVO>, so Zenject fills the provider's list
            // parameters in order. This order must match the provider's constructor, with the
            // normal list before the free-spins list.
            Container.Bind<SubstitutionConfigProvider>().ToSelf().AsSingle().WithArguments(subtitutionList, freespinsSubstitutionList);
        }
    }

    [System.Serializable]
    public class SubstitutionInstallerConfigVO
    {
        [SerializeField]
        public List<SubstitutionSymbol> substitutionList;
        [SerializeField]
        public List<SubstitutionSymbol> freespinsSubstitutionList;

        public SubstitutionInstallerConfigVO(List<SubstitutionSymbol> substitutionList, List<SubstitutionSymbol> freespinsSubstitutionList)
        {
            this.substitutionList = substitutionList;
            this.freespinsSubstitutionList = freespinsSubstitutionList;
        }
    }

    [System.Serializable]
    public class SubstitutionSymbol
    {
        [SerializeField]
        public string name;

        [SerializeField]
        public string substitutionName;

        [SerializeField]
        public int id;

        [SerializeField]
        public int multiplier;
    }
}
