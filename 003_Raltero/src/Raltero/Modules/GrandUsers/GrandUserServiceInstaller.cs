/*
 * Binds IUserService to a single GrandUserService built with the inspector-set logout texts and
 * allowed autologins.
 */
using Frame.Authentication;
using Raltero.Modules.GrandUsers;
using Zenject;

namespace Raltero.Modules.GrandUsers
{
    public class GrandUserServiceInstaller : MonoInstaller<GrandUserServiceInstaller>
    {
        public UserService.LogoutPopupTexts LogoutTexts;
        public UserService.AllowedAutologins AllowedAutologins;

        public override void InstallBindings()
        {
            Container.Bind<IUserService>().To<GrandUserService>().AsSingle()
                .WithArguments(LogoutTexts, AllowedAutologins);
        }
    }
}
