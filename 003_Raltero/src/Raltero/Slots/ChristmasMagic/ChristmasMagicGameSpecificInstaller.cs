/*
 * Binds the game's expanding-wild presenter as a singleton under its interfaces and its own type,
 * and binds the expanding-wilds model as a singleton behind its interface.
 */
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.ChristmasMagic
{
    public class ChristmasMagicGameSpecificInstaller : SPKConfigurationInstaller
    {
        #region Public Methods

        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<ChristmasMagicExpandingWildsPresenter>().AsSingle();
            Container.Bind<IChristmasMagicExpandingWildsModel>().To<ChristmasMagicExpandingWildsModel>().AsSingle();
        }

        #endregion Public Methods
    }
}
