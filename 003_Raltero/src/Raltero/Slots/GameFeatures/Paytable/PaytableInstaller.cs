/*
 * Zenject installer that binds the paytable feature's singletons and picks the paytable presenter
 * by reel configuration type.
 */
using Raltero.Slots.GameFeatures.Paytable.Stepper;
using Raltero.Slots.Installers;
using Zenject;

namespace Raltero.Slots.GameFeatures.Paytable
{
  public class PaytableInstaller : Installer
  {
    private ReelConfigType _reelConfigType;

    public PaytableInstaller(ReelConfigType reelConfigType)
    {
      _reelConfigType = reelConfigType;
    }

    public override void InstallBindings()
    {
      // Video slots and tumbling reels share the standard presenter and stepper reels get the
      // stepper presenter. Any other reel type binds neither, so their interfaces stay unbound.
      if (_reelConfigType.Equals(ReelConfigType.VIDEO_SLOTS) || _reelConfigType.Equals(ReelConfigType.TUMBLING_REELS))
      {
        Container.BindInterfacesTo<PaytablePM>().AsSingle();
      }
      else if (_reelConfigType.Equals(ReelConfigType.STEPPER))
      {
        Container.BindInterfacesTo<PaytableStepperPM>().AsSingle();
      }
      
      // The open button presenter and both models are bound for every reel type.
      Container.BindInterfacesTo<PaytableOpenButtonPM>().AsSingle();
      Container.Bind<IPaytableModel>().To<PaytableModel>().AsSingle();
      Container.Bind<IPaylinesModel>().To<PaylinesModel>().AsSingle();
    }
  }
}
