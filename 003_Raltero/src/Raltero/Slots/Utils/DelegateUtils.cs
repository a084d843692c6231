/*
 * Converts delegates between delegate types that have compatible signatures, and finds a delegate
 * type's Invoke method by reflection. Cast rebuilds each entry of the source's invocation list as
 * the target type, keeping its original target and method. It then recombines the entries, and the
 * generic overloads forward to the Type-based ones.
 */
using System;
using System.Reflection;
using System.Linq.Expressions;

namespace Raltero.Slots.Utils
{
    public class DelegateUtils 
    {
        static string INVOKE = "Invoke";
        public static T Cast<T>(Delegate source) where T : class
        {
            return Cast(source, typeof(T)) as T;
        }

        public static Delegate Cast(Delegate source, Type type)
        {
            // A null source yields null rather than an exception.
            if (source == null)
                return null;
            Delegate[] delegates = source.GetInvocationList();
            // A single entry is rebuilt directly, which skips the combine step.
            if (delegates.Length == 1)
                return Delegate.CreateDelegate(type,
                    delegates[0].Target, delegates[0].Method);

            Delegate[] delegatesDest = new Delegate[delegates.Length];
            for (int nDelegate = 0; nDelegate < delegates.Length; nDelegate++)
                delegatesDest[nDelegate] = Delegate.CreateDelegate(type,
                    delegates[nDelegate].Target, delegates[nDelegate].Method);
            // Combine keeps the source's invocation order. CreateDelegate above throws if any
            // method's signature cannot bind to the target type.
            return Delegate.Combine(delegatesDest);
        }

        /// <summary>
        /// returns MethodInfo of a method with a particular delegate's signature
        /// </summary>
        public static MethodInfo GetDelegateInvoke<DELEGATE>()
        {
            var t = typeof(DELEGATE);
            if (!t.IsSubclassOf(typeof(Delegate)))
            {
                throw new System.InvalidOperationException(typeof(DELEGATE).Name + " is not a delegate type");
            }
            // Every delegate type declares an Invoke method with its own signature, so this lookup
            // returns that signature.
            return t.GetMethod(INVOKE);
        }

        ///See above
        public static MethodInfo GetDelegateInvoke(Type type)
        {
            if (!type.IsSubclassOf(typeof(Delegate)))
            {
                throw new System.InvalidOperationException(type.Name + " is not a delegate type");
            }
            return type.GetMethod(INVOKE);
        }
    }
}
