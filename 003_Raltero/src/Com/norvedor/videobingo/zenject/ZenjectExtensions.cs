/*
 * Extension methods that bind a signal type S as a non-lazy singleton built by
 * ZenjectUtils.GetCommandRegisteredSignal, with C as the command type. There is one overload for
 * each signal arity, from zero to four parameters.
 */
using Zenject;

namespace com.norvedor.videobingo.zenject
{
    public static class ZenjectExtensions
    {
        public static void BindSignalToCommand<S, C>(this DiContainer container) where S : Signal, new() where C : ICommand, new()
        {
            // AsSingle runs the factory once, and NonLazy makes it run when the container starts
            // rather than at the first injection. The signal and its command link therefore exist
            // before anything resolves S. The lambda passes on the container the binding was made
            // on.
            container.Bind<S>().FromMethod( _ => ZenjectUtils.GetCommandRegisteredSignal<S, C>( container ) ).AsSingle().NonLazy();
        }

        public static void BindSignalToCommand<S, C, T>(this DiContainer container) where S : Signal<T>, new() where C : ICommand, new()
        {
            container.Bind<S>().FromMethod( _ => ZenjectUtils.GetCommandRegisteredSignal<S, C, T>( container ) ).AsSingle().NonLazy();
        }

        public static void BindSignalToCommand<S, C, T, U>(this DiContainer container) where S : Signal<T, U>, new() where C : ICommand, new()
        {
            container.Bind<S>().FromMethod( _ => ZenjectUtils.GetCommandRegisteredSignal<S, C, T, U>( container ) ).AsSingle().NonLazy();
        }

        public static void BindSignalToCommand<S, C, T, U, V>(this DiContainer container) where S : Signal<T, U, V>, new() where C : ICommand, new()
        {
            container.Bind<S>().FromMethod( _ => ZenjectUtils.GetCommandRegisteredSignal<S, C, T, U, V>( container ) ).AsSingle().NonLazy();
        }

        public static void BindSignalToCommand<S, C, T, U, V, W>(this DiContainer container) where S : Signal<T, U, V, W>, new() where C : ICommand, new()
        {
            container.Bind<S>().FromMethod( _ => ZenjectUtils.GetCommandRegisteredSignal<S, C, T, U, V, W>( container ) ).AsSingle().NonLazy();
        }
    }
}
