/*
 * Empty marker attribute whose presence on an installer class is all it conveys.
 */
using System;

namespace Raltero.Slots.Installers
{
    public class RequiredInstaller : Attribute
    {
    }
}
