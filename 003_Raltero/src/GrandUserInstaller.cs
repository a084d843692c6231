/*
 * Registers one shared UserModel built around a new GrandUser, and exposes that model's user as
 * IGrandUser by casting it.
 */
using Frame.Authentication;
using Raltero.Modules.GrandUsers;
using Zenject;

public class GrandUserInstaller : MonoInstaller<GrandUserInstaller>
{
    public override void InstallBindings()
    {
        Container
            .Bind<IUserModel>()
            .To<UserModel>()
            .AsSingle()
            .WithArguments(new GrandUser());

        Container.Bind<IGrandUser>().FromResolveGetter<IUserModel>(um => (IGrandUser) um.User);
    }
}
