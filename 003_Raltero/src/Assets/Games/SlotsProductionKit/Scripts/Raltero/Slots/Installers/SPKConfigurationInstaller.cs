/*
 * Abstract Zenject ScriptableObject installer base that declares no members.
 */
using Zenject;

namespace Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers
{
    public abstract class SPKConfigurationInstaller : ScriptableObjectInstaller
    {
    }
}
