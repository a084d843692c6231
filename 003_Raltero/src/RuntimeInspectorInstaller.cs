/*
 * Binds the serialized RuntimeInspectorController as one shared instance, under its own type and
 * its interfaces, for container resolves.
 */
using UnityEngine;
using Zenject;

public class RuntimeInspectorInstaller : MonoInstaller
{
    public RuntimeInspectorController config;

    public override void InstallBindings()
    {
        Container.
            BindInterfacesAndSelfTo<RuntimeInspectorController>().
            FromInstance(config).
            AsSingle();
    }
}
