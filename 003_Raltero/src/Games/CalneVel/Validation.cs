/*
 * Argument guards: each Check method tests one condition and throws an ArgumentException,
 * ArgumentNullException or ArgumentOutOfRangeException that names the parameter. Most of them
 * return their input unchanged, so a call can wrap an assignment or an argument in place.
 * Composite checks such as CheckString, CheckArray, CheckEnumerable and the CheckPositive family
 * chain smaller checks, with the null check first and the empty or range check after it. Most
 * empty checks let null through and leave nullness to the null checks. Every nullable numeric
 * overload returns null without testing any bound. The class holds no state, and the Debug
 * variants drop out of callers built without DEBUG.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
 
namespace Games.CalneVel
{
	/// <summary>
	/// Utility class for validating arguments.
	/// </summary>
	public static class Validation
	{
		/// <summary>
		/// Base guard that returns nothing, so the caller builds the condition itself, e.g.
		/// Check(count &gt; 0, "count"). When the condition is false it throws an ArgumentException
		/// with a fixed message and the given parameter name.
		/// </summary>
		public static void Check( bool evaluation, string name )
		{
			if( !evaluation )
			{
				throw new ArgumentException("Evaluation failed", name );
			}
		}

		/// <summary>
		/// Conditional("DEBUG") makes the compiler remove calls from callers built without DEBUG,
		/// argument evaluation included. Side effects inside the condition expression therefore run
		/// only in debug builds.
		/// </summary>
		[Conditional("DEBUG")]
		public static void DebugCheck(bool evaluation, string name)
		{
			Check(evaluation, name);
		}

		/// <summary>
		/// Non-generic null guard that returns object. A null name becomes an empty string, so the
		/// exception constructor always receives a parameter name.
		/// </summary>
		public static object CheckNotNull( object obj, string name )
		{
			if( obj == null )
			{
				throw new ArgumentNullException( name ?? string.Empty );
			}
			return obj;
		}

		/// <summary>
		/// The generic form keeps the argument's static type, so it can wrap an assignment without
		/// a cast. For a non-nullable value type T the null test is never true, and the value
		/// always comes back.
		/// </summary>
		public static T CheckNotNull<T>( T obj, string name )
		{
			if( obj == null )
			{
				throw new ArgumentNullException( name ?? string.Empty );
			}
			return obj;
		}

		/// <summary>
		/// The cast uses 'as', so a non-null object of the wrong type fails the same way as null.
		/// For example, passing a string with T = List&lt;int&gt; throws an ArgumentNullException
		/// whose message gives both the parameter name and the full name of the expected type.
		/// </summary>
		public static T CheckNotNullAs<T>( object obj, string name ) where T : class
		{
			var tmp = obj as T;
			if( tmp == null )
			{
				throw new ArgumentNullException( name ?? string.Empty, string.Format( "Expecting '{0}' to be non-null and castable to {1}", name, typeof( T ).FullName ));
			}
			return tmp;
		}

		/// <summary>
		/// Unlike CheckNotNullAs, null is allowed here and comes back as null. Only a non-null
		/// object that can't be cast to T throws.
		/// </summary>
		public static T CheckNotEmptyAs<T>( object instance, string paramName ) where T:class
		{
			// ReSharper disable once UseNullPropagation
			if( instance == null )
			{
				return null;
			}
			return CheckNotNullAs<T>( instance, paramName);
		}


		/// <summary>
		/// Rejects null first and then blank strings. CheckNotEmpty trims before measuring, so "
		/// " fails as well as "".
		/// </summary>
		public static string CheckString( string str, string name )
		{
			CheckNotNull( str, name );
			CheckNotEmpty( str, name );
			return str;
		}

		/// <summary>
		/// Runs the same two checks as CheckString but returns nothing. Through Conditional, the
		/// call and its argument evaluation disappear from callers built without DEBUG.
		/// </summary>
		[Conditional("DEBUG")]
		public static void DebugCheckString( string str, string name )
		{
			CheckNotNull( str, name );
			CheckNotEmpty( str, name );
		}

		public static string CheckString( string str, string name, int maxLength )
		{
			CheckNotNull( str, name );
			CheckNotEmpty( str, name );
			// Length counts UTF-16 code units in the untrimmed string, so trailing spaces count
			// toward maxLength. For example, "abcd " with maxLength 4 throws because 5 > 4.
			if( str.Length > maxLength )
			{
				throw new ArgumentException( string.Format( "String exceeds maximum length: {0} > {1}", str.Length, maxLength ) );
			}
			return str;
		}

		/// <summary>
		/// Only null and length are tested here, not blankness, and both bounds are inclusive. With
		/// minLength 0 the string "" passes, and "   " passes whenever 3 lies in [minLength,
		/// maxLength].
		/// </summary>
		public static string CheckString( string str, string name, int minLength, int maxLength )
		{
			CheckNotNull( str, name );
			if( str.Length < minLength || str.Length > maxLength )
			{
				throw new ArgumentException( string.Format( "String length must be in range: [{0},{1}]",  minLength, maxLength ), name );
			}
			return str;
		}

		public static string CheckNotEmpty( string str, string name )
		{
			// Null passes through unchanged, since nullness is CheckNotNull's job. Trim removes
			// leading and trailing white space, so a string made only of spaces, tabs or newlines
			// counts as empty.
			if( str != null && str.Trim().Length == 0 )
			{
				throw new ArgumentException( "String cannot be empty", name ?? string.Empty );
			}
			return str;
		}

		public static Type CheckEnumType( Type enumType, string name )
		{
			CheckNotNull( enumType, name );
			// A Nullable<T> over an enum is unwrapped to its underlying type before the IsEnum
			// test. So typeof(SomeEnum?) is accepted, and SomeEnum is returned rather than the
			// nullable type.
			if( (enumType.IsGenericType) && enumType.FullName.StartsWith( "System.Nullable`1" ) )
			{
				enumType = enumType.GetGenericArguments()[0];
			}
			if( !enumType.IsEnum )
			{
				throw new ArgumentException("Expecting type to be Enum", name);
			}
			return enumType;
		}

		/// <summary>
		/// This array overload is chosen over the object form for object[] arguments and puts a
		/// fixed "Array cannot be null" message on the exception.
		/// </summary>
		public static object[] CheckNotNull( object[] array, string name )
		{
			if( array == null )
			{
				throw new ArgumentNullException( name, "Array cannot be null" );
			}
			return array;
		}

		public static int[] CheckNotNull( int[] array, string name )
		{
			if( array == null )
			{
				throw new ArgumentNullException( name, "Array cannot be null" );
			}
			return array;
		}

		/// <summary>
		/// Null is allowed here; only a zero-length array throws.
		/// </summary>
		public static int[] CheckNotEmpty( int[] array, string name )
		{
			if( array != null && array.Length == 0 )
			{
				throw new ArgumentException( "Array cannot be empty", name );
			}
			return array;
		}

		/// <summary>
		/// Runs the null check and then the empty check, both through the int[] overloads, and
		/// returns the array so the call can be chained.
		/// </summary>
		public static int[] CheckArray( int[] array, string name )
		{
			CheckNotNull( array, name );
			return CheckNotEmpty( array, name );
		}

		public static T[] CheckNotNull<T>( T[] array, string name )
		{
			if( array == null )
			{
				throw new ArgumentNullException( name, "Array cannot be null" );
			}
			return array;
		}

		/// <summary>
		/// Same rule as the int[] version for any element type: null passes, and only Length 0
		/// throws.
		/// </summary>
		public static T[] CheckNotEmpty<T>( T[] array, string name )
		{
			if( array != null && array.Length == 0 )
			{
				throw new ArgumentException( "Array cannot be empty", name );
			}
			return array;
		}

		public static T[] CheckArray<T>( T[] array, string name )
		{
			CheckNotNull( array, name );
			return CheckNotEmpty( array, name );
		}

		/// <summary>
		/// The missing key itself becomes the exception's parameter name, so the error reports
		/// which key was absent. Keys are matched by the dictionary's own comparer.
		/// </summary>
		public static void CheckContainsKey(IDictionary<string, object> dictionary, string key)
		{
			if (!dictionary.ContainsKey(key))
			{
				throw new ArgumentException("Dictionary does not contain specified key", key);
			}
		}


		/// <summary>
		/// Equal dates fail as well as reversed ones. Because start == end throws, a valid range
		/// must have a positive length.
		/// </summary>
		public static void CheckDates( DateTime start, DateTime end, string name )
		{
			if( start >= end )
			{
				throw new ArgumentException( "start date >= end date", name );
			}
		}

		public static void CheckDates( DateTime? start, DateTime? end, string name )
		{
			// If either end is open (null), there is no ordering to check, and the method returns
			// without error.
			if( !start.HasValue || !end.HasValue )
			{
				return;
			}
			if( start >= end )
			{
				throw new ArgumentException( "start date >= end date", name );
			}
		}

		/// <summary>
		/// File.Exists queries the file system at the moment of the call, so the result reflects
		/// the current disk state. It returns false for a directory path, so a directory fails this
		/// check.
		/// </summary>
		public static void CheckExists( FileInfo fileInfo, string name )
		{
			CheckNotNull( fileInfo, name );
			if( !File.Exists( fileInfo.FullName ) )
			{
				throw new ArgumentException( "Expecting file to exist", name );
			}
		}

		/// <summary>
		/// A null FileInfo is accepted here. Only a non-null FileInfo whose file is missing throws.
		/// </summary>
		public static void CheckNullOrExists( FileInfo fileInfo, string name )
		{
			if( fileInfo != null && !File.Exists( fileInfo.FullName ) )
			{
				throw new ArgumentException( "Expecting file to exist", name );
			}
		}

		/// <summary>
		/// The result of Path.GetFullPath is discarded; the call only shows whether the path can be
		/// resolved. Any exception it raises, including one for a null path, is replaced by a
		/// single ArgumentException carrying the parameter name, with no inner exception attached.
		/// </summary>
		public static void CheckPathIsValid( string path, string name)
		{
			try
			{
				Path.GetFullPath( path );
			}
			catch( Exception ) // ReSharper disable once RedundantCatchClause
			{
				// Many exception types could be thrown
				throw new ArgumentException("Path is not valid", name);
			}
		}

		/// <summary>
		/// Rejects Guid.Empty using value equality. Any other Guid is returned as it was given.
		/// </summary>
		public static Guid CheckNotEmpty( Guid guid, string name )
		{
			if( guid.Equals( Guid.Empty ) )
			{
				throw new ArgumentException( "Guid cannot be empty", name ?? string.Empty );
			}
			return guid;
		}

		public static Guid? CheckNotEmpty( Guid? guid, string name )
		{
			// A null Guid? passes. Only a present value equal to Guid.Empty throws.
			if( guid.HasValue && guid.Equals( Guid.Empty ) )
			{
				throw new ArgumentException( "Guid cannot be empty", name ?? string.Empty );
			}
			return guid;
		}

		/// <summary>
		/// MoveNext probes for at least one element and advances the enumerator while doing so.
		/// Reset then rewinds it, so the caller's own loop starts at the first element instead of
		/// skipping it. A null enumerator is returned unchanged.
		/// </summary>
		public static IEnumerator CheckNotEmpty( IEnumerator enumerator, string name )
		{
			if( enumerator != null )
			{
				if( !enumerator.MoveNext() )
				{
					throw new ArgumentException( "IEnumerator cannot be empty", name );
				}
				enumerator.Reset();
			}
			return enumerator;
		}

		/// <summary>
		/// The null check runs first, so a null enumerator throws ArgumentNullException instead of
		/// slipping through CheckNotEmpty's null branch.
		/// </summary>
		public static IEnumerator CheckEnumerator(IEnumerator enumerator, string name)
		{
			CheckNotNull(enumerator, name);
			return CheckNotEmpty(enumerator, name);
		}

		/// <summary>
		/// The probe uses a fresh enumerator from GetEnumerator, so no position is shared with the
		/// caller. A lazily built sequence, however, is started once for the probe and again when
		/// the caller enumerates it.
		/// </summary>
		public static IEnumerable CheckNotEmpty( IEnumerable enumerable, string name )
		{
			if( enumerable != null )
			{
				if( !enumerable.GetEnumerator().MoveNext() )
				{
					throw new ArgumentException( "IEnumerator cannot be empty", name );
				}
			}
			return enumerable;
		}

        public static IEnumerable<T> CheckNotEmpty<T>(IEnumerable<T> enumerable, string name)
		{
            if (enumerable != null)
            {
	            // The same probe as the non-generic version: a fresh enumerator is moved once and
	            // dropped without Reset, so compiler-generated iterators pass too.
	            if (!enumerable.GetEnumerator().MoveNext())
	            {
		            throw new ArgumentException("IEnumerator cannot be empty", name);
	            }
            }
            return enumerable;
        }

		/// <summary>
		/// Combines the two checks: null throws ArgumentNullException, and a sequence with no first
		/// element throws ArgumentException.
		/// </summary>
		public static IEnumerable CheckEnumerable(IEnumerable enumerable, string name)
		{
			CheckNotNull(enumerable, name);
			return CheckNotEmpty(enumerable, name);
		}

	    /// <summary>
	    /// With an IEnumerable&lt;T&gt; argument the generic overloads are picked, so the typed
	    /// sequence comes back without a cast.
	    /// </summary>
	    public static IEnumerable<T> CheckEnumerable<T>(IEnumerable<T> enumerable, string name)
	    {
		    CheckNotNull(enumerable, name);
		    return CheckNotEmpty(enumerable, name);
	    }

        #region Naked Numerics

        #region short

	    /// <summary>
	    /// Maps to the inclusive range [1, short.MaxValue]. For example, 0 throws with the message
	    /// "Value must be &gt;= 1".
	    /// </summary>
	    public static short CheckPositive(short value, string name)
        {
            return CheckRangeInclusive(value, 1, short.MaxValue, name);
        }

        public static short CheckNotNegative(short value, string name)
        {
            return CheckRangeInclusive(value, 0, short.MaxValue, name);
        }

		/// <summary>
		/// A null min or max leaves that side of the range open, and both bounds are inclusive.
		/// With min 1 and max 10, the values 1 and 10 pass while 0 and 11 throw. The lower bound is
		/// tested first, so a value failing both bounds reports the min message.
		/// </summary>
		public static short CheckRangeInclusive(short value, short? min, short? max, string name)
		{
			if (min != null && value < min)
			{
				throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
			}
			if (max != null && value > max)
			{
				throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
			}
			return value;
		}

        /// <summary>
        /// Both bounds are exclusive. With min 0 and max 10 only 1 through 9 pass: 0 throws "Value
        /// must be &gt; 0" and 10 throws "Value must be &lt; 10".
        /// </summary>
        public static short CheckRangeExclusive(short value, short? min, short? max, string name)
        {
	        if (min != null && value <= min)
	        {
		        throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
	        }
	        if (max != null && value >= max)
	        {
		        throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
	        }
	        return value;
        }

        #endregion short

        #region short?

        public static short? CheckPositive(short? value, string name)
        {
            return CheckRangeInclusive(value, 1, short.MaxValue, name);
        }

        public static short? CheckNotNegative(short? value, string name)
        {
            return CheckRangeInclusive(value, 0, short.MaxValue, name);
        }

        /// <summary>
        /// A null value returns null before any bound is examined, so optional arguments pass
        /// unchecked.
        /// </summary>
        public static short? CheckRangeInclusive(short? value, short? min, short? max, string name)
		{
			if (value == null)
			{
				return null;
			}
			if (min != null && value < min)
			{
				throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
			}
			if (max != null && value > max)
			{
				throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
			}
			return value;
		}

        public static short? CheckRangeExclusive(short? value, short? min, short? max, string name)
        {
            if (value == null)
            {
                return null;
            }
            if (min != null && value <= min)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
            }
            if (max != null && value >= max)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
            }
            return value;
        }

        #endregion short?

        #region int

        // ReSharper disable once InconsistentNaming
        public static int CheckPositive( int value, string name )
		{
            // For integers, positive means at least 1. Delegating to the range check gives the
            // message "Value must be >= 1" for 0 or any negative value.
            return CheckRangeInclusive(value, 1, int.MaxValue, name);
		}

		public static int CheckNotNegative( int value, string name )
		{
            // Zero is allowed: 0 passes, while -1 throws "Value must be >= 0".
            return CheckRangeInclusive(value, 0, int.MaxValue, name);
		}

		/// <summary>
		/// Each bound is compared only when it has a value, so a null bound is skipped instead of
		/// taking part in a lifted comparison.
		/// </summary>
		public static int CheckRangeInclusive( int value, int? min, int? max, string name )
		{
			if( min != null && value < min )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be >= {0}", min ) );
			}
			if( max != null && value > max )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be <= {0}", max ) );
			}
			return value;
        }

        public static int CheckRangeExclusive( int value, int? min, int? max, string name )
        {
            if( min != null && value <= min )
            {
                throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be > {0}", min ) );
            }
            if( max != null && value >= max )
            {
                throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be < {0}", max ) );
            }
            return value;
        }


        #endregion int

        #region int?

        public static int? CheckPositive(int? value, string name)
		{
            // Null passes through the range check's early return. For example,
            // CheckPositive((int?)null, ...) returns null, while 0 throws.
            return CheckRangeInclusive(value, 1, int.MaxValue, name);
		}

		public static int? CheckNotNegative(int? value, string name)
        {
            return CheckRangeInclusive(value, 0, int.MaxValue, name);
        }

		public static int? CheckRangeInclusive(int? value, int? min, int? max, string name)
		{
			if (value == null)
			{
				return null;
			}
			if (min != null && value < min)
			{
				throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
			}
			if (max != null && value > max)
			{
				throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
			}
			return value;
		}

        public static int? CheckRangeExclusive(int? value, int? min, int? max, string name)
        {
            if (value == null)
            {
                return null;
            }
            if (min != null && value <= min)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
            }
            if (max != null && value >= max)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
            }
            return value;
        }

        #endregion int?

        #region long

        // ReSharper disable once InconsistentNaming
        public static long CheckPositive(long value, string name)
		{
            // Same mapping as the int version, using the inclusive range [1, long.MaxValue].
            return CheckRangeInclusive(value, 1, long.MaxValue, name);
		}

	    // ReSharper disable once InconsistentNaming
        public static long CheckNotNegative(long value, string name)
        {
            return CheckRangeInclusive(value, 0, long.MaxValue, name);
        }

	    // ReSharper disable once InconsistentNaming
        public static long CheckRangeInclusive(long value, long? min, long? max, string name)
		{
			if (min != null && value < min)
			{
				throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
			}
			if (max != null && value > max)
			{
				throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
			}
			return value;
        }

        public static long CheckRangeExclusive(long value, long? min, long? max, string name)
        {
            if (min != null && value <= min)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
            }
            if (max != null && value >= max)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
            }
            return value;
        }

        #endregion long

        #region long?

        // ReSharper disable once InconsistentNaming
        public static long? CheckPositive(long? value, string name)
		{
            return CheckRangeInclusive(value, 1, long.MaxValue, name);
		}

	    // ReSharper disable once InconsistentNaming
        public static long? CheckNotNegative(long? value, string name)
        {
            return CheckRangeInclusive(value, 0, long.MaxValue, name);
        }
        
	    // ReSharper disable once InconsistentNaming
        public static long? CheckRangeInclusive(long? value, long? min, long? max, string name)
		{
			// A null value is returned before either bound is tested.
			if (value == null)
			{
				return null;
			}
			if (min != null && value < min)
			{
				throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
			}
			if (max != null && value > max)
			{
				throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
			}
			return value;
		}

        public static long? CheckRangeExclusive(long? value, long? min, long? max, string name)
        {
            if (value == null)
            {
                return null;
            }
            if (min != null && value <= min)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
            }
            if (max != null && value >= max)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
            }
            return value;
        }

        #endregion long?

        #region ulong, ulong?

        /// <summary>
        /// For unsigned values only the lower bound 1 can fail, so 0 is the single rejected value.
        /// The upper bound ulong.MaxValue can never be exceeded.
        /// </summary>
        public static ulong CheckPositive(ulong value, string name)
        {
            return CheckRangeInclusive(value, 1, ulong.MaxValue, name);
        }

        // ReSharper disable ImplicitCastIntegerLiteralToEnum

        public static ulong CheckRangeInclusive(ulong value, ulong? min, ulong? max, string name)
        {
            if (min != null && value < min)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
            }
            if (max != null && value > max)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
            }
            return value;
        }

        public static ulong CheckRangeExclusive(ulong value, ulong? min, ulong? max, string name)
        {
            // With unsigned bounds, a min of 0 still rejects 0 itself, because the test is value
            // <= min.
            if (min != null && value <= min )
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
            }
            if (max != null && value >= max)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
            }
            return value;
        }

        // ReSharper restore ImplicitCastIntegerLiteralToEnum

        public static ulong? CheckPositive(ulong? value, string name)
        {
            return CheckRangeInclusive(value, 1, ulong.MaxValue, name);
        }

        /// <summary>
        /// A null value returns null immediately; otherwise the checks match the non-nullable ulong
        /// overload.
        /// </summary>
        public static ulong? CheckRangeInclusive(ulong? value, ulong? min, ulong? max, string name)
        {
            if (value == null)
            {
                return null;
            }
            if (min != null && value < min)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
            }
            if (max != null && value > max)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
            }
            return value;
        }

        public static ulong? CheckRangeExclusive(ulong? value, ulong? min, ulong? max, string name)
        {
            if (value == null)
            {
                return null;
            }
            if (min != null && value <= min)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
            }
            if (max != null && value >= max)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
            }
            return value;
        }

        #endregion ulong, ulong?

        #region float

		// ReSharper disable once InconsistentNaming
        public static float CheckPositive( float value, string name )
		{
			// The float is widened to double to compare against 0.0. Zero and negative zero both
			// fail, because -0.0 equals 0.0. A NaN passes, because every comparison with NaN is
			// false.
			if( value <= 0.0 )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be >= {0}", value ) );
			}
			return value;
		}

		public static float CheckNotNegative( float value, string name )
		{
			// The upper bound is float.MaxValue, so positive infinity throws for being greater
			// than MaxValue, while 0 passes.
			return CheckRangeInclusive( value, 0f, float.MaxValue, name );
		}

		/// <summary>
		/// Comparisons involving NaN are always false, so a NaN value passes both bounds.
		/// Infinities are ordered normally.
		/// </summary>
		public static float CheckRangeInclusive( float value, float? min, float? max, string name )
		{
			if( min != null && value < min )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be >= {0}", min ) );
			}
			if( max != null && value > max )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be <= {0}", max ) );
			}
			return value;
		}

        public static float CheckRangeExclusive( float value, float? min, float? max, string name )
        {
            if( min != null && value <= min )
            {
                throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be > {0}", min ) );
            }
            if( max != null && value >= max )
            {
                throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be < {0}", max ) );
            }
            return value;
        }


        /// <summary>
        /// Normalized means the closed interval [0, 1]. For example, 1.0f passes and 1.0001f throws
        /// "Value must be &lt;= 1".
        /// </summary>
        public static float CheckNormalized( float value, string name )
		{
			return CheckRangeInclusive( value, 0.0f, 1.0f, name );
		}

        #endregion float

        #region float?

        public static float? CheckPositive( float? value, string name )
		{
			// A null value skips the test. A present value of zero or below throws.
			if( value != null && value <= 0.0 )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be >= {0}", value ) );
			}
			return value;
		}

		public static float? CheckNotNegative( float? value, string name )
		{
			return CheckRangeInclusive( value, 0.0f, float.MaxValue, name );
		}
	
		/// <summary>
		/// Null comes back as the same null. Non-null values follow the non-nullable float rules,
		/// including NaN passing.
		/// </summary>
		public static float? CheckRangeInclusive( float? value, float? min, float? max, string name )
		{
			if( value == null )
			{
				return value;
			}
			if( min != null && value < min )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be >= {0}", min ) );
			}
			if( max != null && value > max )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be <= {0}", max ) );
			}
			return value;
		}

        public static float? CheckRangeExclusive( float? value, float? min, float? max, string name )
        {
            if( value == null )
            {
                return value;
            }
            if( min != null && value <= min )
            {
                throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be > {0}", min ) );
            }
            if( max != null && value >= max )
            {
                throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be < {0}", max ) );
            }
            return value;
        }

        /// <summary>
        /// Delegates to the nullable range check with bounds 0 and 1, so null passes unchecked.
        /// </summary>
        public static float? CheckNormalized( float? value, string name )
		{
			return CheckRangeInclusive( value, 0.0f, 1.0f, name );
		}

        #endregion float?

        #region double

		// ReSharper disable once InconsistentNaming
        public static double CheckPositive( double value, string name )
		{
			// Zero, negative zero and negative values throw. NaN and positive infinity pass.
			if( value <= 0.0 )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be >= {0}", value ) );
			}
			return value;
		}

		public static double CheckNotNegative( double value, string name )
		{
			// The upper bound is double.MaxValue, so positive infinity is rejected here even
			// though CheckPositive accepts it.
			return CheckRangeInclusive( value, 0d, double.MaxValue, name );
		}
	
		public static double CheckRangeInclusive( double value, double? min, double? max, string name )
		{
			if( min != null && value < min )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be >= {0}", min ) );
			}
			if( max != null && value > max )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be <= {0}", max ) );
			}
			return value;
		}

        public static double CheckRangeExclusive( double value, double? min, double? max, string name )
        {
            if( min != null && value <= min )
            {
                throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be > {0}", min ) );
            }
            if( max != null && value >= max )
            {
                throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be < {0}", max ) );
            }
            return value;
        }

        /// <summary>
        /// Unlike the other CheckNormalized overloads this one returns nothing, so it can only be
        /// used as a statement, not inside an expression.
        /// </summary>
        public static void CheckNormalized( double value, string name )
		{
			CheckRangeInclusive( value, 0.0, 1.0, name );
		}

        #endregion double

        #region double?

        // ReSharper disable once InconsistentNaming
        public static double? CheckPositive(double? value, string name)
		{
			// Null passes. A present value of zero or below throws.
			if( value != null && value <= 0.0 )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be >= {0}", value ) );
			}
			return value;
		}

		public static double? CheckNotNegative( double? value, string name )
		{
			return CheckRangeInclusive( value, 0.0, double.MaxValue, name );
		}
	
		public static double? CheckRangeInclusive( double? value, double? min, double? max, string name )
		{
			if( value == null )
			{
				return value;
			}
			if (min != null && value < min)
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be >= {0}", min ) );
			}
			if( max != null && value > max )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be <= {0}", max ) );
			}
			return value;
		}

        public static double? CheckRangeExclusive( double? value, double? min, double? max, string name )
        {
            if( value == null )
            {
                return value;
            }
            if (min != null && value <= min)
            {
                throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be > {0}", min ) );
            }
            if (max != null && value >= max)
            {
                throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be < {0}", max ) );
            }
            return value;
        }

        public static double? CheckNormalized( double? value, string name )
		{
			return CheckRangeInclusive( value, 0.0, 1.0, name );
		}

        #endregion double?

        #region decimal

		// ReSharper disable once InconsistentNaming
        public static decimal CheckPositive( decimal value, string name )
		{
			// Decimal has no infinity or NaN, so this single comparison settles the case. 0M and
			// negatives throw, while the smallest positive decimal,
			// 0.0000000000000000000000000001M, passes.
			if( value <= 0.0M )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be >= {0}", value ) );
			}
			return value;
		}

		public static decimal CheckNotNegative( decimal value, string name )
		{
			// No decimal can exceed decimal.MaxValue, so only the lower bound of 0 can fail.
			return CheckRangeInclusive( value, 0.0M, decimal.MaxValue, name );
		}
	
		public static decimal CheckRangeInclusive( decimal value, decimal? min, decimal? max, string name )
		{
			if( min != null && value < min )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be >= {0}", min ) );
			}
			if( max != null && value > max )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be <= {0}", max ) );
			}
			return value;
		}

        public static decimal CheckRangeExclusive( decimal value, decimal? min, decimal? max, string name )
        {
            if( min != null && value <= min )
            {
                throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be > {0}", min ) );
            }
            if( max != null && value >= max )
            {
                throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be < {0}", max ) );
            }
            return value;
        }


        /// <summary>
        /// The interval [0, 1] is inclusive on both ends and compared exactly, with no rounding.
        /// </summary>
        public static decimal CheckNormalized( decimal value, string name )
		{
			return CheckRangeInclusive( value, 0.0M, 1.0M, name );
		}

        #endregion decimal

        #region decimal?

        // ReSharper disable once InconsistentNaming
        public static decimal? CheckPositive( decimal? value, string name )
		{
			// Null returns early. Present values follow the non-nullable decimal rule.
			if( value == null )
			{
				return value;
			}
			if( value <= 0.0M )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be >= {0}", value ) );
			}
			return value;
		}

		public static decimal? CheckNotNegative( decimal? value, string name )
		{
			return CheckRangeInclusive( value, 0.0M, decimal.MaxValue, name );
		}
	
		public static decimal? CheckRangeInclusive( decimal? value, decimal? min, decimal? max, string name )
		{
			if( value == null )
			{
				return value;
			}
			if( min != null && value < min )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be >= {0}", min ) );
			}
			if( max != null && value > max )
			{
				throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be <= {0}", max ) );
			}
			return value;
		}

        public static decimal? CheckRangeExclusive( decimal? value, decimal? min, decimal? max, string name )
        {
            if( value == null )
            {
                return value;
            }
            if( min != null && value <= min )
            {
                throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be > {0}", min ) );
            }
            if( max != null && value >= max )
            {
                throw new ArgumentOutOfRangeException( name ?? string.Empty, string.Format( "Value must be < {0}", max ) );
            }
            return value;
        }

        public static decimal? CheckNormalized( decimal? value, string name )
		{
			return CheckRangeInclusive( value, 0.0M, 1.0M, name );
		}

        #endregion decimal?

        #endregion Naked Numerics

        #region Check Not 0

        // ReSharper disable once InconsistentNaming
        public static int CheckNotZero(int value, string name)
        {
            // Only exact zero is rejected; every other positive or negative int passes.
            if (value == 0)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, "Value cannot be 0");
            }
            return value;
        }

        // ReSharper disable once InconsistentNaming
        public static int? CheckNotZero(int? value, string name)
        {
            // For a null value the lifted comparison null == 0 is false, so null passes. Only a
            // present 0 throws.
            if (value == 0)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, "Value cannot be 0");
            }
            return value;
        }

        public static float CheckNotZero(float value, string name)
        {
            // The comparison is exact. Both 0.0f and -0.0f throw, while a tiny non-zero value such
            // as 1e-30f passes, and so does NaN.
            if (value == 0.0f)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, "Value cannot be 0");
            }
            return value;
        }

        public static char CheckNotZero(char value, string name)
        {
            // The char is compared by its numeric code, so only the '\0' character is rejected.
            if (value == 0)
            {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, "Value cannot be 0");
            }
            return value;
        }

		#endregion Check Not 0

		#region Collections

		public static IList<object> CheckNotEmpty(IList<object> list, string name)
		{
			// Reads Count directly and has no null branch, so null is not passed through as it is
			// by the other CheckNotEmpty overloads.
			if (list.Count == 0)
			{
				throw new ArgumentException("Empty List", name);
			}
			return list;
		}

		public static IDictionary<string, object> CheckNotEmpty(IDictionary<string, object> myDict, string name)
		{
			// Emptiness is found by asking a fresh enumerator for a first entry rather than
			// reading Count. The probe enumerator is then dropped, and the dictionary itself is
			// not changed.
			if (!myDict.GetEnumerator().MoveNext())
			{
				throw new ArgumentException("Empty Dictionary", name);
			}
			return myDict;
		}

		#endregion Collections


	}
}
