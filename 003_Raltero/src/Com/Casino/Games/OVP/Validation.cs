using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
 

namespace Com.Casino.Games.OVP {
  /// <summary>
  /// Every check throws a standard argument exception on failure, and most return the checked value
  /// so a call can wrap an assignment. A null name is passed on as an empty string in most checks.
  /// </summary>
  public static class Validation {
    /// <summary>
    /// Validates that the specified evaluation is true.
    /// </summary>
    public static void Check(bool evaluation, string name) {
      // Only the parameter name and a fixed message reach the exception, so a caller should pass a
      // name that tells which condition failed.
      if (!evaluation)
        throw new ArgumentException("Evaluation failed", name);
    }

    /// <summary>
    /// Validates that the specified evaluation is true. Only in DEBUG mode.
    /// </summary>
    [Conditional("DEBUG")]
    public static void DebugCheck(bool evaluation, string name) {
      // The Conditional attribute removes calls to this method from builds without DEBUG, and the
      // argument expressions at the call site are not evaluated either. Any side effect inside the
      // evaluation runs only in DEBUG builds.
      Check(evaluation, name);
    }

    /// <summary>
    /// Validates that the specified object is NotNull.
    /// </summary>
    public static object CheckNotNull(object obj, string name) {
      // This overload takes object, so a boxed value type is never null here. Only a reference or
      // an empty nullable fails.
      if (obj == null) throw new ArgumentNullException(name ?? string.Empty);

      return obj;
    }

    /// <summary>
    /// Validates that the specified object is NotNull.
    /// </summary>
    public static T CheckNotNull<T>(T obj, string name) {
      // For a non-nullable value type T the null test is always false, so the call always passes.
      if (obj == null) throw new ArgumentNullException(name ?? string.Empty);

      return obj;
    }

    /// <summary>
    /// Check input is not null and castable to some supertype
    /// </summary>
    public static T CheckNotNullAs<T>(object obj, string name) where T : class {
      // The as cast gives null both for a null input and for an object of the wrong type. Both
      // cases throw the same ArgumentNullException, with the expected type's full name in the
      // message.
      T tmp = obj as T;
      if (tmp == null) throw new ArgumentNullException(string.Format("Expecting '{0}' to be non-null and castable to {1}", name, typeof(T).FullName));
      return tmp;
    }

    /// <summary>
    /// Null is allowed and returned as null. A non-null instance must cast to T or the call throws.
    /// </summary>
    public static T CheckNotEmptyAs<T>(object instance, string paramName) where T : class {
      if (instance == null) {
        return null;
      }
      return CheckNotNullAs<T>(instance, paramName);
    }

    /// <summary>
    /// Validates that the specified string obj is not null or an empty string.
    /// </summary>
    public static string CheckString(string str, string name) {
      // The null check comes first because the empty check lets null through.
      CheckNotNull(str, name);
      return CheckNotEmpty(str, name);
    }

    /// <summary>
    /// Validates that the specified string obj is not null or an empty string. ONLY IN DEBUG
    /// </summary>
    [Conditional("DEBUG")]
    public static void DebugCheckString(string str, string name) {
      // Like the checking overload above, but in DEBUG builds only, and the call site's arguments
      // are not evaluated elsewhere.
      CheckNotNull(str, name);
      CheckNotEmpty(str, name);
    }

    /// <summary>
    /// Validates that the specified string obj is not null, an empty string, and does not exceed a maximum length
    /// </summary>
    public static string CheckString(string str, string name, int maxLength) {
      CheckNotNull(str, name);
      CheckNotEmpty(str, name);
      // An empty or whitespace-only string has already failed the check above, so the effective
      // range is one non-blank character up to maxLength.
      if (str.Length > maxLength)
        throw new ArgumentException(string.Format("String exceeds maximum length: {0} > {1}", str.Length, maxLength));

      return str;
    }

    /// <summary>
    /// Validates that the specified string obj is not null, and is at least a minimum length and doesn't exceed a maximum length.
    /// </summary>
    public static string CheckString(string str, string name, int minLength, int maxLength) {
      CheckNotNull(str, name);
      // Unlike the other overloads, this one does not reject blank text. With minLength 0, ""
      // passes, and with minLength 1 the string "  " passes. Both bounds are inclusive: min 2, max
      // 4 accepts lengths 2, 3 and 4.
      if (str.Length < minLength || str.Length > maxLength)
        throw new ArgumentException(string.Format("String length must be in range: [{0},{1}]", minLength, maxLength), name);

      return str;
    }

    /// <summary>
    /// Validates that the specified string obj is either null or not an empty string.
    /// </summary>
    public static string CheckNotEmpty(string str, string name) {
      // Null passes here; only strings that are empty after Trim fail. For example "   " throws
      // and " a " passes.
      if (str != null && str.Trim().Length == 0)
        throw new ArgumentException("String cannot be empty", name ?? string.Empty);

      return str;
    }

    /// <summary>
    /// Validates that the specified type obj is an enum type.
    /// </summary>
    public static Type CheckEnumType(Type enumType, string name) {
      CheckNotNull(enumType, name);
      // A nullable enum such as MyEnum? is unwrapped and MyEnum is returned, so callers get the
      // underlying enum type rather than the Nullable one.
      if (enumType.IsGenericType && enumType.FullName.StartsWith("System.Nullable`1"))
        enumType = enumType.GetGenericArguments()[0];

      // Non-enum types throw, including a Nullable of a non-enum such as int?.
      if (!enumType.IsEnum) throw new ArgumentException("Expecting type to be Enum", name);

      return enumType;
    }

    /// <summary>
    /// Validates that the specified values array is not null.
    /// </summary>
    public static object[] CheckNotNull(object[] array, string name) {
      if (array == null) throw new ArgumentNullException(name, "Array cannot be null");
      return array;
    }

    /// <summary>
    /// Validates that the specified values array is not null.
    /// </summary>
    public static int[] CheckNotNull(int[] array, string name) {
      if (array == null) throw new ArgumentNullException(name, "Array cannot be null");
      return array;
    }


    /// <summary>
    /// Validates that the specified array obj is not empty
    /// </summary>
    public static int[] CheckNotEmpty(int[] array, string name) {
      // Null passes this check. Use CheckArray to reject both null and empty.
      if (array != null && array.Length == 0) throw new ArgumentException("Array cannot be empty", name);

      return array;
    }

    /// <summary>
    /// Validates that array is not null or empty.
    /// </summary>
    public static int[] CheckArray(int[] array, string name) {
      // The null check runs first because CheckNotEmpty lets null through.
      CheckNotNull(array, name);
      return CheckNotEmpty(array, name);
    }

    /// <summary>
    /// Validates that the specified values array is not null.
    /// </summary>
    public static T[] CheckNotNull<T>(T[] array, string name) {
      if (array == null) throw new ArgumentNullException(name, "Array cannot be null");
      return array;
    }

    /// <summary>
    /// Validates that the specified array obj is not empty
    /// </summary>
    public static T[] CheckNotEmpty<T>(T[] array, string name) {
      // Null passes here, the same as the int[] overload.
      if (array != null && array.Length == 0) throw new ArgumentException("Array cannot be empty", name);

      return array;
    }

    /// <summary>
    /// Validates that array is not null or empty.
    /// </summary>
    public static T[] CheckArray<T>(T[] array, string name) {
      CheckNotNull(array, name);
      return CheckNotEmpty(array, name);
    }

    /// <summary>
    /// Validates that a dictionary contains a key
    /// </summary>
    public static void CheckContainsKey(IDictionary<string, object> dictionary, string key) {
      // The missing key is reported as the exception's parameter name. A null dictionary gives a
      // NullReferenceException, not an argument exception.
      if (!dictionary.ContainsKey(key))
        throw new ArgumentException("Dictionary does not contain specified key", key);
    }

    /// <summary>
    /// Validates that a start date is before an end date.
    /// </summary>
    public static void CheckDates(DateTime start, DateTime end, string name) {
      // Equal dates fail: the start must be strictly earlier than the end.
      if (start >= end)
        throw new ArgumentException(("start date >= end date"), name);
    }

    /// <summary>
    /// Validates that a start date is before an end date.
    /// </summary>
    public static void CheckDates(DateTime? start, DateTime? end, string name) {
      // If either date is null the range counts as open and no check is made. If both have values,
      // equal dates fail as in the non-nullable overload.
      if (start == null || end == null) return;

      if (start >= end)
        throw new ArgumentException(("start date >= end date"), name);
    }

    /// <summary>
    /// Validates that a filename exists.
    /// </summary>
    public static void CheckExists(FileInfo fileInfo, string name) {
      // The FileInfo must not be null, and the file must exist at the time of the call. A
      // directory at that path does not count.
      CheckNotNull(fileInfo, name);
      if (!File.Exists(fileInfo.FullName))
        throw new ArgumentException("Expecting file to exist", name);
    }

    /// <summary>
    /// Validates that a filename is null or exists.
    /// </summary>
    public static void CheckNullOrExists(FileInfo fileInfo, string name) {
      // A null FileInfo is accepted. Otherwise the file must exist.
      if (fileInfo != null && !File.Exists(fileInfo.FullName))
        throw new ArgumentException("Expecting file to exist", name);
    }

    /// <summary>
    /// Validate that a path is valid.
    /// </summary>
    public static void CheckPathIsValid(string path, string name) {
      try {
        // The full path is built only to see whether it throws, and the result is discarded. The
        // path is not checked for existence.
        Path.GetFullPath(path);
      }
      catch (Exception) {
        // Any failure of GetFullPath, including a null path, becomes an ArgumentException. The
        // original exception is not kept as the inner exception.
        throw new ArgumentException("Path is not valid", name);
      }
    }

    /// <summary>
    /// Validates that a guid is not empty (0's)
    /// </summary>
    public static Guid CheckNotEmpty(Guid guid, string name) {
      // Only the all-zero Guid fails; any other value passes.
      if (guid.Equals(Guid.Empty)) throw new ArgumentException("Guid cannot be empty", name ?? string.Empty);
      return guid;
    }

    /// <summary>
    /// Validates that a nullable guid is not empty (0's)
    /// </summary>
    public static Guid? CheckNotEmpty(Guid? guid, string name) {
      // A null nullable Guid passes; only a Guid that has a value and is all zeros fails.
      if (guid.HasValue && guid.Equals(Guid.Empty)) throw new ArgumentException("Guid cannot be empty", name ?? string.Empty);
      return guid;
    }

    /// <summary>
    /// Checks that an IEnumerator is not empty.
    /// </summary>
    public static IEnumerator CheckNotEmpty(IEnumerator enumerator, string name) {
      // A null enumerator passes. Otherwise the first element is read to prove the sequence is not
      // empty, then Reset is called. The position of the returned enumerator therefore depends on
      // whether Reset works for that source.
      if (enumerator != null) {
        if (!enumerator.MoveNext()) throw new ArgumentException("IEnumerator cannot be empty", name);
        //turns out some enumerator's can't be reset(!)
        enumerator.Reset();
      }
      return enumerator;
    }

    /// <summary>
    /// Checks that an IEnumerator is not null
    /// </summary>
    public static IEnumerator CheckEnumerator(IEnumerator enumerator, string name) {
      // The null check is needed first because CheckNotEmpty lets null through.
      CheckNotNull(enumerator, name);
      return CheckNotEmpty(enumerator, name);
    }

    /// <summary>
    /// Checks that an IEnumerable is not empty.
    /// </summary>
    public static IEnumerable CheckNotEmpty(IEnumerable enumerable, string name) {
      // A new enumerator from GetEnumerator is probed and then dropped, so the caller's own
      // enumeration is not moved. A lazy sequence still runs up to its first element during this
      // check.
      if (enumerable != null && !enumerable.GetEnumerator().MoveNext()) throw new ArgumentException("IEnumerator cannot be empty", name);
      return enumerable;
    }

    /// <summary>
    /// Checks that an IEnumerable is not empty.
    /// </summary>
    public static IEnumerable<T> CheckNotEmpty<T>(IEnumerable<T> enumerable, string name) {
      // This works the same as the non-generic overload. Only the first element of a lazy sequence
      // is produced.
      if (enumerable != null && !enumerable.GetEnumerator().MoveNext()) throw new ArgumentException("IEnumerator cannot be empty", name);
      return enumerable;
    }

    /// <summary>
    /// Checks that an IEnumerable is not null or empty.
    /// </summary>
    public static IEnumerable CheckEnumerable(IEnumerable enumerable, string name) {
      // The null check runs first because CheckNotEmpty lets null through.
      CheckNotNull(enumerable, name);
      return CheckNotEmpty(enumerable, name);
    }

    /// <summary>
    /// Checks that an IEnumerable is not null or empty.
    /// </summary>
    public static IEnumerable<T> CheckEnumerable<T>(IEnumerable<T> enumerable, string name) {
      CheckNotNull(enumerable, name);
      return CheckNotEmpty(enumerable, name);
    }

    /// <summary>
    /// Validates that the specified short obj is positive.
    /// </summary>
    public static short CheckPositive(short value, string name) {
      // Positive means 1 up to short.MaxValue, so 0 throws with the message "Value must be >= 1".
      return CheckRangeInclusive(value, 1, short.MaxValue, name);
    }

    /// <summary>
    /// Validates the the specified short obj is not negative.
    /// </summary>
    public static short CheckNotNegative(short value, string name) {
      // The range is 0 up to short.MaxValue, so only negative values fail.
      return CheckRangeInclusive(value, 0, short.MaxValue, name);
    }

    /// <summary>
    /// Validates that the specified short is in range. E.x. (1, 2)
    /// </summary>
    public static short CheckRangeInclusive(short value, short? min, short? max, string name) {
      // A null bound means that side is unbounded. Both bounds are inclusive: min 1, max 2 accepts
      // 1 and 2 only.
      if (min != null && value < min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
      if (max != null && value > max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified short is in range (exclusive). E.x. (1,3)
    /// </summary>
    public static short CheckRangeExclusive(short value, short? min, short? max, string name) {
      // Both bounds are exclusive: min 1, max 3 accepts only 2. A null bound leaves that side
      // open.
      if (min != null && value <= min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
      if (max != null && value >= max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified nullable short is positive.
    /// </summary>
    public static short? CheckPositive(short? value, string name) {
      return CheckRangeInclusive(value, 1, short.MaxValue, name);
    }

    /// <summary>
    /// Validates the the specified nullable short is not negative.
    /// </summary>
    public static short? CheckNotNegative(short? value, string name) {
      return CheckRangeInclusive(value, 0, short.MaxValue, name);
    }

    /// <summary>
    /// Validates that the specified nullable short is in range. E.x. (1, 2)
    /// </summary>
    public static short? CheckRangeInclusive(short? value, short? min, short? max, string name) {
      // A null value is returned before any bound is tested, so null always passes.
      if (value == null) return value;
      if (min != null && value < min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
      if (max != null && value > max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified nullable short is in range (exclusive). E.x. (1,3)
    /// </summary>
    public static short? CheckRangeExclusive(short? value, short? min, short? max, string name) {
      // Null always passes. For other values the bounds are exclusive: min 1, max 3 accepts only
      // 2.
      if (value == null) return value;
      if (min != null && value <= min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
      if (max != null && value >= max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified int is positive.
    /// </summary>
    public static int CheckPositive(int value, string name) {
      // Positive means 1 up to int.MaxValue, so 0 and negative values throw.
      return CheckRangeInclusive(value, 1, int.MaxValue, name);
    }

    /// <summary>
    /// Validates the the specified int is not negative.
    /// </summary>
    public static int CheckNotNegative(int value, string name) {
      return CheckRangeInclusive(value, 0, int.MaxValue, name);
    }

    /// <summary>
    /// Validates that the specified int is in range. E.x. (1, 2)
    /// </summary>
    public static int CheckRangeInclusive(int value, int? min, int? max, string name) {
      // A null bound means that side is unbounded. Both bounds are inclusive.
      if (min != null && value < min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
      if (max != null && value > max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified int is in range (exclusive). E.x. (1,3)
    /// </summary>
    public static int CheckRangeExclusive(int value, int? min, int? max, string name) {
      // Both bounds are exclusive. For example, min 0 and max 10 accept 1 through 9.
      if (min != null && value <= min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
      if (max != null && value >= max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified nullable int is positive.
    /// </summary>
    public static int? CheckPositive(int? value, string name) {
      return CheckRangeInclusive(value, 1, int.MaxValue, name);
    }

    /// <summary>
    /// Validates the the specified nullable int is not negative.
    /// </summary>
    public static int? CheckNotNegative(int? value, string name) {
      return CheckRangeInclusive(value, 0, int.MaxValue, name);
    }

    /// <summary>
    /// Validates that the specified nullable int is in range. E.x. (1, 2)
    /// </summary>
    public static int? CheckRangeInclusive(int? value, int? min, int? max, string name) {
      // Null always passes, before the bounds are tested.
      if (value == null) return value;
      if (min != null && value < min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
      if (max != null && value > max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified nullable int is in range (exclusive). E.x. (1,3)
    /// </summary>
    public static int? CheckRangeExclusive(int? value, int? min, int? max, string name) {
      // Null always passes. For other values the bounds are exclusive.
      if (value == null) return value;
      if (min != null && value <= min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
      if (max != null && value >= max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified long is positive.
    /// </summary>
    public static long CheckPositive(long value, string name) {
      // Positive means 1 up to long.MaxValue.
      return CheckRangeInclusive(value, 1, long.MaxValue, name);
    }

    /// <summary>
    /// Validates the the specified long is not negative.
    /// </summary>
    public static long CheckNotNegative(long value, string name) {
      return CheckRangeInclusive(value, 0, long.MaxValue, name);
    }

    /// <summary>
    /// Validates that the specified long is in range. E.x. (1, 2)
    /// </summary>
    public static long CheckRangeInclusive(long value, long? min, long? max, string name) {
      // A null bound means that side is unbounded. Both bounds are inclusive.
      if (min != null && value < min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
      if (max != null && value > max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified long is in range (exclusive). E.x. (1,3)
    /// </summary>
    public static long CheckRangeExclusive(long value, long? min, long? max, string name) {
      if (min != null && value <= min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
      if (max != null && value >= max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified nullable long is positive.
    /// </summary>
    public static long? CheckPositive(long? value, string name) {
      return CheckRangeInclusive(value, 1, long.MaxValue, name);
    }

    /// <summary>
    /// Validates the the specified nullable long is not negative.
    /// </summary>
    public static long? CheckNotNegative(long? value, string name) {
      return CheckRangeInclusive(value, 0, long.MaxValue, name);
    }

    /// <summary>
    /// Validates that the specified nullable long is in range. E.x. (1, 2)
    /// </summary>
    public static long? CheckRangeInclusive(long? value, long? min, long? max, string name) {
      // Null always passes, before the bounds are tested.
      if (value == null) return null;
      if (min != null && value < min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
      if (max != null && value > max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified nullable long is in range (exclusive). E.x. (1,3)
    /// </summary>
    public static long? CheckRangeExclusive(long? value, long? min, long? max, string name) {
      if (value == null) return null;
      if (min != null && value <= min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
      if (max != null && value >= max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified unsigned long is positive.
    /// </summary>
    public static ulong CheckPositive(ulong value, string name) {
      // For an unsigned value this rejects only 0.
      return CheckRangeInclusive(value, 1, ulong.MaxValue, name);
    }

    /// <summary>
    /// Validates that the specified unsigned long is in range. E.x. (1, 2)
    /// </summary>
    public static ulong CheckRangeInclusive(ulong value, ulong? min, ulong? max, string name) {
      // A null bound means that side is unbounded. Both bounds are inclusive.
      if (min != null && value < min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
      if (max != null && value > max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified unsigned long is in range (exclusive). E.x. (1,3)
    /// </summary>
    public static ulong CheckRangeExclusive(ulong value, ulong? min, ulong? max, string name) {
      if (min != null && value <= min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
      if (max != null && value >= max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified nullable unsigned long is positive.
    /// </summary>
    public static ulong? CheckPositive(ulong? value, string name) {
      return CheckRangeInclusive(value, 1, ulong.MaxValue, name);
    }

    /// <summary>
    /// Validates that the specified nullable unsigned long is in range. E.x. (1, 2)
    /// </summary>
    public static ulong? CheckRangeInclusive(ulong? value, ulong? min, ulong? max, string name) {
      // Null always passes, before the bounds are tested.
      if (value == null) return null;
      if (min != null && value < min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
      if (max != null && value > max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified nullable unsigned long is in range (exclusive). E.x. (1,3)
    /// </summary>
    public static ulong? CheckRangeExclusive(ulong? value, ulong? min, ulong? max, string name) {
      if (value == null) return null;
      if (min != null && value <= min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
      if (max != null && value >= max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified float is positive.
    /// </summary>
    public static float CheckPositive(float value, string name) {
      // Zero and negative values throw; the message shows the rejected value. NaN compares false
      // with 0, so NaN passes this check.
      if (value <= 0d) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", value));
      return value;
    }

    /// <summary>
    /// Validates the the specified float is not negative.
    /// </summary>
    public static float CheckNotNegative(float value, string name) {
      // The range is 0 up to float.MaxValue, so positive infinity fails along with negative
      // values. NaN passes because every comparison with it is false.
      return CheckRangeInclusive(value, 0, float.MaxValue, name);
    }

    /// <summary>
    /// Validates that the specified float is in range. E.x. (1.1, 2.2)
    /// </summary>
    public static float CheckRangeInclusive(float value, float? min, float? max, string name) {
      // The checks are written as "less than min" and "greater than max", so NaN passes any
      // bounds. -0.0 equals 0 and passes a minimum of 0.
      if (min != null && value < min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
      if (max != null && value > max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified float is in range (exclusive). E.x. (1.1,3.3)
    /// </summary>
    public static float CheckRangeExclusive(float value, float? min, float? max, string name) {
      // Both bounds are exclusive: min 1.1, max 3.3 rejects both 1.1 and 3.3 themselves.
      if (min != null && value <= min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
      if (max != null && value >= max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that a float is normalized. [0.0 - 1.0]
    /// </summary>
    public static float CheckNormalized(float value, string name) {
      // Both ends are inclusive, so 0 and 1 pass and 1.0000001 fails.
      return CheckRangeInclusive(value, 0, 1, name);
    }

    /// <summary>
    /// Validates that the specified nullable float is positive.
    /// </summary>
    public static float? CheckPositive(float? value, string name) {
      // Null passes. Zero and negative values throw.
      if (value != null && value <= 0) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", value));
      return value;
    }

    /// <summary>
    /// Validates the the specified nullable float is not negative.
    /// </summary>
    public static float? CheckNotNegative(float? value, string name) {
      return CheckRangeInclusive(value, 0, float.MaxValue, name);
    }

    /// <summary>
    /// Validates that the specified nullable float is in range. E.x. (1.1, 2.2)
    /// </summary>
    public static float? CheckRangeInclusive(float? value, float? min, float? max, string name) {
      // Null always passes, before the bounds are tested.
      if (value == null) return value;
      if (min != null && value < min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
      if (max != null && value > max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified nullable float is in range (exclusive). E.x. (1.1,3.3)
    /// </summary>
    public static float? CheckRangeExclusive(float? value, float? min, float? max, string name) {
      if (value == null) return value;
      if (min != null && value <= min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
      if (max != null && value >= max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that a nullable float is normalized. [0.0 - 1.0]
    /// </summary>
    public static float? CheckNormalized(float? value, string name) {
      return CheckRangeInclusive(value, 0, 1, name);
    }

    /// <summary>
    /// Validates that the specified double is positive.
    /// </summary>
    public static double CheckPositive(double value, string name) {
      // Zero and negative values throw; NaN passes because comparisons with NaN are false.
      if (value <= 0d) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", value));
      return value;
    }

    /// <summary>
    /// Validates the the specified double is not negative.
    /// </summary>
    public static double CheckNotNegative(double value, string name) {
      // The range is 0 up to double.MaxValue, so positive infinity is rejected.
      return CheckRangeInclusive(value, 0, double.MaxValue, name);
    }

    /// <summary>
    /// Validates that the specified double is in range. E.x. (1.1, 2.2)
    /// </summary>
    public static double CheckRangeInclusive(double value, double? min, double? max, string name) {
      if (min != null && value < min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
      if (max != null && value > max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified double is in range (exclusive). E.x. (1.1,3.3)
    /// </summary>
    public static double CheckRangeExclusive(double value, double? min, double? max, string name) {
      if (min != null && value <= min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
      if (max != null && value >= max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that a double is normalized. [0.0 - 1.0]
    /// </summary>
    public static void CheckNormalized(double value, string name) {
      // This overload returns nothing, unlike the other Normalized checks, so it cannot wrap an
      // assignment.
      CheckRangeInclusive(value, 0, 1, name);
    }

    /// <summary>
    /// Validates that the specified nullable double is positive.
    /// </summary>
    public static double? CheckPositive(double? value, string name) {
      if (value != null && value <= 0) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", value));
      return value;
    }

    /// <summary>
    /// Validates the the specified nullable double is not negative.
    /// </summary>
    public static double? CheckNotNegative(double? value, string name) {
      return CheckRangeInclusive(value, 0, double.MaxValue, name);
    }

    /// <summary>
    /// Validates that the specified nullable double is in range. E.x. (1.1, 2.2)
    /// </summary>
    public static double? CheckRangeInclusive(double? value, double? min, double? max, string name) {
      // Null always passes, before the bounds are tested.
      if (value == null) return value;
      if (min != null && value < min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
      if (max != null && value > max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified nullable double is in range (exclusive). E.x. (1.1,3.3)
    /// </summary>
    public static double? CheckRangeExclusive(double? value, double? min, double? max, string name) {
      if (value == null) return value;
      if (min != null && value <= min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
      if (max != null && value >= max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that a nullable double is normalized. [0.0 - 1.0]
    /// </summary>
    public static double? CheckNormalized(double? value, string name) {
      return CheckRangeInclusive(value, 0, 1, name);
    }

    /// <summary>
    /// Validates that the specified decimal is positive.
    /// </summary>
    public static decimal CheckPositive(decimal value, string name) {
      // Zero and negative values throw. Decimal has no NaN or infinity, so every other value
      // passes.
      if (value <= 0.0m) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", value));
      return value;
    }

    /// <summary>
    /// Validates the the specified decimal is not negative.
    /// </summary>
    public static decimal CheckNotNegative(decimal value, string name) {
      // The range is 0 up to Decimal.MaxValue, so only negative values fail.
      return CheckRangeInclusive(value, 0.0m, Decimal.MaxValue, name);
    }

    /// <summary>
    /// Validates that the specified decimal is in range. E.x. (1.1, 2.2)
    /// </summary>
    public static decimal CheckRangeInclusive(decimal value, decimal? min, decimal? max, string name) {
      if (min != null && value < min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
      if (max != null && value > max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified decimal is in range (exclusive). E.x. (1.1,3.3)
    /// </summary>
    public static decimal CheckRangeExclusive(decimal value, decimal? min, decimal? max, string name) {
      if (min != null && value <= min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
      if (max != null && value >= max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that a decimal is normalized. [0.0 - 1.0]
    /// </summary>
    public static decimal CheckNormalized(decimal value, string name) {
      // Both ends are inclusive: 0.0m and 1.0m pass.
      return CheckRangeInclusive(value, 0.0m, 1.0m, name);
    }


    /// <summary>
    /// Validates that the specified nullable decimal is positive.
    /// </summary>
    public static decimal? CheckPositive(decimal? value, string name) {
      // Null passes. Zero and negative values throw.
      if (value != null && value <= 0) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", value));
      return value;
    }

    /// <summary>
    /// Validates the the specified nullable decimal is not negative.
    /// </summary>
    public static decimal? CheckNotNegative(decimal? value, string name) {
      return CheckRangeInclusive(value, 0.0m, Decimal.MaxValue, name);
    }

    /// <summary>
    /// Validates that the specified nullable decimal is in range. E.x. (1.1, 2.2)
    /// </summary>
    public static decimal? CheckRangeInclusive(decimal? value, decimal? min, decimal? max, string name) {
      // Null always passes, before the bounds are tested.
      if (value == null) return value;
      if (min != null && value < min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
      if (max != null && value > max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that the specified nullable decimal is in range (exclusive). E.x. (1.1,3.3)
    /// </summary>
    public static decimal? CheckRangeExclusive(decimal? value, decimal? min, decimal? max, string name) {
      if (value == null) return value;
      if (min != null && value <= min) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be > {0}", min));
      if (max != null && value >= max) throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be < {0}", max));
      return value;
    }

    /// <summary>
    /// Validates that a nullable decimal is normalized. [0.0 - 1.0]
    /// </summary>
    public static decimal? CheckNormalized(decimal? value, string name) {
      return CheckRangeInclusive(value, 0.0m, 1.0m, name);
    }

    /// <summary>
    /// Validates that a number is not zero.
    /// </summary>
    public static int CheckNotZero(int value, string name) {
      if (value == 0) throw new ArgumentOutOfRangeException(name ?? string.Empty, "Value cannot be 0");
      return value;
    }

    /// <summary>
    /// Validates that a number is not zero.
    /// </summary>
    public static int? CheckNotZero(int? value, string name) {
      // Null passes; only a value of exactly 0 fails.
      if (value != null && value == 0) throw new ArgumentOutOfRangeException(name ?? string.Empty, "Value cannot be 0");
      return value;
    }

    /// <summary>
    /// Validates that a number is not zero.
    /// </summary>
    public static float CheckNotZero(float value, string name) {
      // -0.0 compares equal to 0 and is rejected as well; NaN passes.
      if (value == 0) throw new ArgumentOutOfRangeException(name ?? string.Empty, "Value cannot be 0");
      return value;
    }

    /// <summary>
    /// Validates that a char value is not zero (\0).
    /// </summary>
    public static char CheckNotZero(char value, string name) {
      // Only the '\0' character fails.
      if (value == 0) throw new ArgumentOutOfRangeException(name ?? string.Empty, "Value cannot be 0");
      return value;
    }

    /// <summary>
    /// Check that a list is not empty.
    /// </summary>
    public static IList<object> CheckNotEmpty(IList<object> list, string name) {
      // The list must not be null, because Count is read without a check. Only List<object>-typed
      // lists match this overload.
      if (list.Count == 0) throw new ArgumentException("Empty List", name);
      return list;
    }

    /// <summary>
    /// Check that a dictionary is not empty.
    /// </summary>
    public static IDictionary<string, object> CheckNotEmpty(IDictionary<string, object> myDict, string name) {
      // The dictionary must not be null. Emptiness is tested by trying to read the first entry.
      if (!myDict.GetEnumerator().MoveNext()) throw new ArgumentException("Empty Dictionary", name);
      return myDict;
    }
  }
}
