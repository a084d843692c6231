/*
 * Scene installer that passes the assigned text asset's contents to MathModelInstaller, or an
 * empty string when no asset is set.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.MathModel
{
    public class MathModelMonoInstaller : MonoInstaller
    {
        public TextAsset mathModelXml;

        public override void InstallBindings()
        {
            Container.Install<MathModelInstaller>(mathModelXml ? mathModelXml.text : string.Empty);
        }
    }
}
