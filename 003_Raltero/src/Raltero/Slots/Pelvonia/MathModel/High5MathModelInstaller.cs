/*
 * Binds the math-model services for replacement symbols that are set in the inspector. The
 * MonoInstaller hands its serialized list to the plain installer as an extra argument. The plain
 * installer binds the symbol model, gives the init-config model the full symbol list, and gives
 * the final-stops grid model only the ids.
 */
using System.Collections.Generic;
using Raltero.Slots.Pelvonia.Symbols;
using Raltero.Slots.MathModel.Pelvonia;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Pelvonia.MathModel
{
    public class High5MathModelInstaller : MonoInstaller
    {
        [SerializeField] List<High5ReplacementSymbol> replacementList;

        public override void InstallBindings()
        {
            Container.Install<High5MathModelNormalInstaller>(replacementList);
        }
    }
    
    public class High5MathModelNormalInstaller : Installer
    {
        List<High5ReplacementSymbol> replacementList;
        public High5MathModelNormalInstaller(List<High5ReplacementSymbol> replacementList)
        {
            this.replacementList = replacementList;
        }
        
        public override void InstallBindings()
        {
            Container.Bind<IHigh5SymbolsModel>().To<High5SymbolsModel>().AsSingle();

            // The ids are copied in list order. For example, symbols with Ids 7 and 9 give [7, 9].
            // The list must be non-null because it is enumerated here.
            List<int> replacementIds = new List<int>();
            foreach (High5ReplacementSymbol replacementSymbol in replacementList)
            {
                replacementIds.Add(replacementSymbol.Id);
            }
            
            Container.Bind<IHigh5InitConfigModel>().To<High5InitConfigModel>().AsSingle().WithArguments(replacementList);

            Container.Bind<IFinalStopsGridModel>().To<FinalStopsGridModel>().AsSingle().WithArguments(replacementIds);
        }
    }
}
