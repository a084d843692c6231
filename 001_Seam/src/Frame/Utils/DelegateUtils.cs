using System;
using System.Reflection;

namespace Frame.Utils
{
    /**
    * Class to slightly facilitate delegate cloning as two delegate types that are compatible
    * do not necessarily match object types so cloning is not possible simply by adding the target
    * to cast delegate
    */
    public class DelegateUtils
    {
        static String INVOKE = "Invoke";

        /// Clone a delegate by performing a reflection call, type will automatically be converted to that of the source
        /// <typeparam name="T">Delegate type of destination</typeparam>
        /// <param name="source">Delegate to clone</param>
        /// <returns>delegate clone</returns>
        public static T Cast<T>( Delegate source ) where T : class{
            // A null source gives null.
            return Cast( source, typeof(T) ) as T;
        }

        /// Clone a delegate by performing a reflection call
        /// <param name="source">Delegate to clone</param>
        /// <param name="type">Delegate type of destination</param>
        /// <returns>delegate clone</returns>
        public static Delegate Cast( Delegate source, Type type )
        {
            if( source == null )
                return null;

            // CreateDelegate binds only one method, so a multicast source is split and each target
            // rebound.
            Delegate[] delegates = source.GetInvocationList();
            // Each method must match the signature of type, or CreateDelegate throws
            // ArgumentException.
            if( delegates.Length == 1 )
                return Delegate.CreateDelegate( type, delegates[0].Target, delegates[0].Method );

            Delegate[] delegatesDest = new Delegate[delegates.Length];
            for( int i = 0; i < delegates.Length; i++ )
                delegatesDest[i] = Delegate.CreateDelegate( type, delegates[i].Target, delegates[i].Method );

            // Combine keeps the source's invocation order.
            return Delegate.Combine( delegatesDest );
        }

        /// <summary>
        /// Returns the Invoke method for this delegate class
        /// </summary>
        public static MethodInfo GetDelegateInvoke<DELEGATE>()
        {
            Type t = typeof( DELEGATE );
            // Every delegate type derives from Delegate through MulticastDelegate; Delegate itself
            // fails this check.
            if( !t.IsSubclassOf( typeof( Delegate ) ) )
                throw new InvalidOperationException( typeof( DELEGATE ).Name + " is not a delegate type" );

            // Every delegate type declares Invoke with its own signature.
            return t.GetMethod( INVOKE );
        }

        /// <summary>
        /// Returns the Invoke method for this delegate class
        /// </summary>
        public static MethodInfo GetDelegateInvoke( Type type )
        {
            if( !type.IsSubclassOf( typeof( Delegate ) ) )
                throw new InvalidOperationException( type.Name + " is not a delegate type" );

            return type.GetMethod( INVOKE );
        }
    }
}
