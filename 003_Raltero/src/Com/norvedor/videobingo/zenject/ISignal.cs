/*
 * Two signal contracts: ISignal holds a single Delegate listener, while IBaseSignal dispatches
 * argument arrays to callbacks that receive the signal and its arguments.
 */
using System;

namespace com.norvedor.videobingo.zenject
{
    public interface ISignal
    {
        Delegate listener { get; set; }
        void RemoveAllListeners();
    }

    public interface IBaseSignal
    {
        /// <summary>
        /// Arguments travel as object[], so their types are not checked at compile time.
        /// </summary>
        void Dispatch(object[] args);
        void AddListener(Action<IBaseSignal, object[]> callback);
        void AddOnce(Action<IBaseSignal, object[]> callback);
        void RemoveListener(Action<IBaseSignal, object[]> callback);
        void RemoveAllListeners();
        System.Collections.Generic.List<Type> GetTypes();
    }
}
