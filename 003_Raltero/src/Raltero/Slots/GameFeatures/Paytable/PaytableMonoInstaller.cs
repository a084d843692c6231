/*
 * Scene-side installer that passes the reel type chosen in the inspector to PaytableInstaller as
 * its constructor argument.
 */
using Raltero.Slots.Installers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Paytable
{
  public class PaytableMonoInstaller : MonoInstaller
  {
    [SerializeField] private ReelConfigType reelConfigType;

    public override void InstallBindings()
    {
      Container.Install<PaytableInstaller>(new object[] { reelConfigType });
    }
  }
}
