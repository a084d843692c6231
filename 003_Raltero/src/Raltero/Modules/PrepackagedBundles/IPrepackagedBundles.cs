/*
 * Declares a call that unpacks prepackaged bundles and reports completion through a callback.
 */
using System;

namespace Raltero.Modules.PrepackagedBundles
{
    public interface IPrepackagedBundles
    {
        void UnPackPrepackagedBundles(Action onCompleteCallback);
    }
}
