/*
 * Exposes the two substitution lists in the Unity inspector and passes them, wrapped in a
 * SubstitutionInstallerConfigVO, to SubstitutionSymbolNormalInstaller, whose constructor receives
 * the wrapper as an extra argument.
 */
using Zenject;
using System.Collections.Generic;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Reels.Parser;
using UnityEngine;

namespace Raltero.Slots.Symbols
{
    public class SubstitutionSymbolInstaller : MonoInstaller
    {
        [SerializeField]
        private List<SubstitutionSymbol> substitutionList;
        [SerializeField]
        private List<SubstitutionSymbol> freespinsSubstitutionList;

        public override void InstallBindings()
        {
            Container.Install<SubstitutionSymbolNormalInstaller>(new object[] { new SubstitutionInstallerConfigVO(substitutionList, freespinsSubstitutionList) });
        }
    }
}
