namespace Games.classic_video_poker.ScriptsOnly.Scripts.Utils {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;

    /// <summary>
    /// Static argument guards. Each check throws a standard argument exception on failure and
    /// otherwise hands back its input, so a call can wrap an assignment, as in `x =
    /// CheckPositive(x, "x")`.
    /// </summary>
    public static class Validation {
        /// <summary>
        /// Checks the specified evaluation.
        /// </summary>
        /// <param name="evaluation">if set to <c>true</c> [evaluation].</param>
        /// <param name="name">The name.</param>
        /// <exception cref="System.ArgumentException">Evaluation failed</exception>
        public static void Check(bool evaluation, string name) {
            if (!evaluation) {
                throw new ArgumentException("Evaluation failed", name);
            }
        }

        /// <summary>
        /// Checks the specified evaluation only in debug mode
        /// </summary>
        /// <param name="evaluation">if set to <c>true</c> [evaluation].</param>
        /// <param name="name">The name.</param>
        /// <exception cref="System.ArgumentException">Evaluation failed</exception>
        [Conditional("DEBUG")]
        public static void DebugCheck(bool evaluation, string name) {
            // The Conditional attribute drops the whole call when DEBUG is not defined, including
            // evaluation of its arguments, so any side effect in the expression passed here is
            // lost in non-debug builds.
            Check(evaluation, name);
        }

        /// <summary>
        /// Checks the value for non-null.
        /// </summary>
        /// <param name="obj">The value to check for null</param>
        /// <param name="name">The name of the argument</param>
        /// <returns>The obj value</returns>
        /// <exception cref="System.ArgumentNullException">The value was null</exception>
        public static object CheckNotNull(object obj, string name) {
            if (obj == null) {
                throw new ArgumentNullException(name ?? string.Empty);
            }
            return obj;
        }

        /// <summary>
        /// Checks the value for non-null.
        /// WARNING for non-nullable types, the compiler is optimizing T to only be the value. AS you are relying
        /// on the methods to return null, this significantly hinders potential usages...ie. if enum is passed in
        /// it will never return null.
        /// </summary>
        /// <typeparam name="T">The type of value to check for non-null-ness</typeparam>
        /// <param name="obj">The value to check for null.</param>
        /// <param name="name">The name of the argument</param>
        /// <returns>The obj value</returns>
        /// <exception cref="System.ArgumentNullException">The value was null</exception>
        public static T CheckNotNull<T>(T obj, string name) {
            // When T is a non-nullable value type, such as an int or an enum, this comparison is
            // always false, so the method can never throw for it. A Nullable<T> with no value
            // still compares equal to null and throws.
            if (obj == null) {
                throw new ArgumentNullException(name ?? string.Empty);
            }
            return obj;
        }


        /// <summary>
        /// Checks the specified instance is non-null and castable to T
        /// </summary>
        /// <typeparam name="T">The required type</typeparam>
        /// <param name="obj">The instance to check.</param>
        /// <param name="name">The name.</param>
        /// <returns>The value cast as T</returns>
        /// <exception cref="System.ArgumentNullException">The value is null</exception>
        public static T CheckNotNullAs<T>(object obj, string name) where T : class {
            // The `as` cast gives null both for a null input and for an object of the wrong type,
            // so this one throw covers both cases. Because of the `as` operator, T is limited to
            // reference types.
            T instanceAsT = obj as T;
            if (instanceAsT == null) {
                throw new ArgumentNullException(string.Format("Expecting '{0}' to be non-null and castable to {1}", name, typeof (T).FullName));
            }

            return instanceAsT;
        }

        /// <summary>
        /// Validates that if provided, that the instance can be cast into the type
        /// </summary>
        /// <typeparam name="T">The required type</typeparam>
        /// <param name="instance">The instance.</param>
        /// <param name="paramName">Name of the param.</param>
        /// <returns>The instance cast as a T</returns>
        /// <exception cref="System.ArgumentNullException">The object is not castable to the type</exception>
        public static T CheckNotEmptyAs<T>(object instance, string paramName) where T : class {
            // A null instance is allowed and comes back as null. Only a non-null value that cannot
            // be cast to T throws.
            if (instance == null) {
                return null;
            }
            return Validation.CheckNotNullAs<T>(instance, paramName);
        }

        /// <summary>
        /// Checks string to be none null and not empty (trim)
        /// </summary>
        /// <param name="str">String to check.</param>
        /// <param name="name">Name of the variable containing the str.</param>
        /// <returns>The original string, if pass validation</returns>
        /// <exception cref="System.ArgumentNullException">The value is null</exception>
        /// <exception cref="System.ArgumentException">Empty string</exception>
        public static string CheckString(string str, string name) {
            // The null check must come first, because CheckNotEmpty lets null through without
            // complaint.
            CheckNotNull(str, name);
            return CheckNotEmpty(str, name);
        }

        /// <summary>
        /// Checks a string for null or empty values only in debug mode
        /// </summary>
        /// <param name="str">The string value to check</param>
        /// <param name="name">The arguments name.</param>
        [Conditional("DEBUG")]
        public static void DebugCheckString(string str, string name) {
            // This is the same check as CheckString, but its result is thrown away and the call
            // exists only in DEBUG builds.
            CheckNotNull(str, name);
            CheckNotEmpty(str, name);
        }

        /// <summary>
        /// Checks string to be none null and not empty (trim), and whether the value within the maximum provided length
        /// </summary>
        /// <param name="str">String to check.</param>
        /// <param name="name">Name of the name.</param>
        /// <param name="maxLength">Maximum length of the string.</param>
        /// <returns>The original string, if pass validation</returns>
        /// <exception cref="System.ArgumentNullException">The value is null</exception>
        /// <exception cref="System.ArgumentException">Empty string</exception>
        public static string CheckString(string str, string name, int maxLength) {
            CheckNotNull(str, name);
            CheckNotEmpty(str, name);

            // The length counts the untrimmed string, so "  ab " has length 5 against maxLength,
            // even though its trimmed form decides whether it is empty.
            if (str.Length > maxLength) {
                // No parameter name is passed here, unlike the other throws in this class.
                throw new ArgumentException(string.Format("String exceeds maximum length: {0} > {1}", str.Length, maxLength));
            }


            return str;
        }

        /// <summary>
        /// Checks the specified string value to be non null, and whether within the length range inclusive,
        /// that empty strings are allowed
        /// </summary>
        /// <param name="str">The string to check.</param>
        /// <param name="name">The name of the argument.</param>
        /// <param name="minLength">The minimum length (inclusive).</param>
        /// <param name="maxLength">The maximum length (inclusive)</param>
        /// <returns>The value, if passing validation</returns>
        /// <exception cref="System.ArgumentNullException">The value is null</exception>
        /// <exception cref="System.ArgumentException">String Length outside inclusive range</exception>
        public static string CheckString(string str, string name, int minLength, int maxLength) {
            // Unlike the other CheckString overloads, this one does no trim and no empty check.
            // Whitespace-only text passes, and "" passes when minLength is 0 or less.
            CheckNotNull(str, name);

            // Both bounds are inclusive. With min 2 and max 4, lengths 2, 3 and 4 pass, while 1
            // and 5 throw.
            if (str.Length < minLength || str.Length > maxLength) {
                throw new ArgumentException(string.Format("String length must be in range: [{0},{1}]", minLength, maxLength), name);
            }


            return str;
        }

        /// <summary>
        /// Checks the specified string value if does not null. If value is not null it will is checked for an 
        /// empty string (trim). 
        /// </summary>
        /// <param name="str">The string to check.</param>
        /// <param name="name">The name of the argument.</param>
        /// <returns>The value, if passing validation</returns>
        /// <exception cref="System.ArgumentException">Empty string</exception>
        public static string CheckNotEmpty(string str, string name) {
            // Null passes. Trim means "   " is rejected, but the string returned is the original,
            // untrimmed one.
            if (str != null && str.Trim().Length == 0) {
                throw new ArgumentException("String cannot be empty", name ?? string.Empty);
            }
            return str;
        }

        /// <summary>
        /// Checks the specified type, to ensure that the type is $Enum (including Nullable)
        /// </summary>
        /// <param name="enumType">The type to check for enum.</param>
        /// <param name="name">The name of the argument.</param>
        /// <returns>The enum value, if pass validation</returns>
        /// <exception cref="System.ArgumentNullException">The value is null</exception>
        /// <exception cref="System.ArgumentException">Non-Enum type</exception>
        public static Type CheckEnumType(Type enumType, string name) {
            CheckNotNull(enumType, name);
            // A Nullable of an enum, such as `Suit?`, is unwrapped here. The caller gets back the
            // underlying enum type, not the nullable type it passed in.
            if (enumType.IsGenericType && enumType.FullName.StartsWith("System.Nullable`1")) {
                enumType = enumType.GetGenericArguments()[0];
            }
            if (!enumType.IsEnum) {
                throw new ArgumentException("Expecting type to be Enum", name);
            }


            // For a nullable input, this returned Type is not the same object as the argument.
            return enumType;
        }

        /// <summary>
        /// Checks the array to be none null
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="name">The name.</param>
        /// <returns>The array, if passes validation</returns>
        /// <exception cref="System.ArgumentNullException">Null value</exception>
        public static object[] CheckNotNull(object[] array, string name) {
            if (array == null) {
                throw new ArgumentNullException(name, "Array cannot be null");
            }
            return array;
        }

        /// <summary>
        /// Checks the array to be none null.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="name">The name.</param>
        /// <returns>The array, if passes validation</returns>
        /// <exception cref="System.ArgumentNullException">Null value</exception>
        public static int[] CheckNotNull(int[] array, string name) {
            if (array == null) {
                throw new ArgumentNullException(name, "Array cannot be null");
            }
            return array;
        }

        /// <summary>
        /// Checks the array, if provided, to be not empty
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="name">The name.</param>
        /// <returns>The array, if passes validation</returns>
        /// <exception cref="System.ArgumentException">Empty value</exception>
        public static int[] CheckNotEmpty(int[] array, string name) {
            // A null array passes. Only an array of length zero is rejected.
            if (array != null && array.Length == 0) {
                throw new ArgumentException("Array cannot be empty", name);
            }
            return array;
        }

        /// <summary>
        /// Checks the array to be none null, Then to be non-empty
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="name">The name.</param>
        /// <returns>The array, if passes validation</returns>
        /// <exception cref="System.ArgumentNullException">Null value</exception>
        /// <exception cref="System.ArgumentException">Empty value</exception> 
        public static int[] CheckArray(int[] array, string name) {
            // The null check runs first so that null gives ArgumentNullException. CheckNotEmpty
            // alone would let null through.
            CheckNotNull(array, name);
            return CheckNotEmpty(array, name);
        }

        /// <summary>
        /// Checks the array to be none null
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="name">The name.</param>
        /// <returns>The array, if passes validation</returns>
        /// <exception cref="System.ArgumentNullException">Null value</exception>
        public static T[] CheckNotNull<T>(T[] array, string name) {
            if (array == null) {
                throw new ArgumentNullException(name, "Array cannot be null");
            }
            return array;
        }

        /// <summary>
        /// Checks the array, if provided, to be not empty
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="name">The name.</param>
        /// <returns>The array, if passes validation</returns>
        /// <exception cref="System.ArgumentException">Empty value</exception>
        public static T[] CheckNotEmpty<T>(T[] array, string name) {
            // A null array passes. Only an array of length zero is rejected.
            if (array != null && array.Length == 0) {
                throw new ArgumentException("Array cannot be empty", name);
            }
            return array;
        }

        /// <summary>
        /// Checks the array to be none null, Then to be non-empty
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="name">The name.</param>
        /// <returns>The array, if passes validation</returns>
        /// <exception cref="System.ArgumentNullException">Null value</exception>
        /// <exception cref="System.ArgumentException">Empty value</exception>
        public static T[] CheckArray<T>(T[] array, string name) {
            // The null check runs first so that null gives ArgumentNullException. CheckNotEmpty
            // alone would let null through.
            CheckNotNull(array, name);
            return CheckNotEmpty(array, name);
        }

        /// <summary>
        /// Checks a dictionary to see if it contains the specified key
        /// </summary>
        /// <param name="dictionary">The dictionary to check.</param>
        /// <param name="key">The key to check for.</param>
        /// <exception cref="System.ArgumentException">Dictionary does not contain key value</exception>
        public static void CheckContainsKey(IDictionary<string, object> dictionary, string key) {
            // The missing key itself is used as the exception's parameter name.
            if (!dictionary.ContainsKey(key)) {
                throw new ArgumentException("Dictionary does not contain specified key", key);
            }
        }

        /// <summary>
        /// Checks two dates to validate that the start date is prior to the end date
        /// </summary>
        /// <param name="start">The start date.</param>
        /// <param name="end">The end date.</param>
        /// <param name="name">The name of the arguments.</param>
        /// <exception cref="System.ArgumentException">start date >= end date</exception>
        public static void CheckDates(DateTime start, DateTime end, string name) {
            // Equal dates are rejected too, so start must be strictly earlier. DateTime comparison
            // looks only at ticks, not at Kind.
            if (start >= end) {
                throw new ArgumentException("start date >= end date", name);
            }
        }

        /// <summary>
        /// Checks two dates to validate that if both are provided that the start date is prior to the end date
        /// </summary>
        /// <param name="start">The start date.</param>
        /// <param name="end">The end date.</param>
        /// <param name="name">The name of the arguments.</param>
        /// <exception cref="System.ArgumentException">start date >= end date</exception>
        public static void CheckDates(DateTime? start, DateTime? end, string name) {
            // If either date is missing, the order cannot be judged, so the check passes.
            if (start == null || end == null) {
                return;
            }
            // With both present, this has the same strict rule as the non-null overload: equal
            // values throw.
            if (start >= end) {
                throw new ArgumentException("start date >= end date", name);
            }
        }

        /// <summary>
        /// Checks the specified file info that is must be none null and exists
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <param name="name">The name.</param>
        /// <exception cref="System.ArgumentNullException">The value is null</exception>
        /// <exception cref="System.ArgumentException">File does not exist</exception>
        public static void CheckExists(FileInfo fileInfo, string name) {
            CheckNotNull(fileInfo, name);
            // The file system is queried again through the path rather than through the FileInfo's
            // cached Exists. File.Exists returns false for a directory and for a path the process
            // cannot reach.
            if (!File.Exists(fileInfo.FullName)) {
                throw new ArgumentException("Expecting file to exist", name);
            }
        }

        /// <summary>
        /// Instance is optional, but if provided, must exist.
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <param name="name">The name.</param>
        /// <exception cref="System.ArgumentException">File does not exist</exception>
        public static void CheckNullOrExists(FileInfo fileInfo, string name) {
            // A null FileInfo is accepted. Only a non-null one whose file is absent throws.
            if (fileInfo != null && !File.Exists(fileInfo.FullName)) {
                throw new ArgumentException("Expecting file to exist", name);
            }
        }

        /// <summary>
        /// Checks the value to be a valid filesystem path. This validation is not checking for file existence.
        /// File existences is left up to the developer as bad paths can also denote whether they exist or not.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="name">The name of the argument.</param>
        /// <exception cref="System.ArgumentException">Path is not valid filesystem path</exception>
        public static void CheckPathIsValid(string path, string name) {
            try {
                // GetFullPath is called only for the exceptions it throws, and its result is
                // discarded. A well-formed path to a file that does not exist still passes.
                Path.GetFullPath(path);
            } catch (Exception) {
                // Every failure, including a null or empty path, becomes the same
                // ArgumentException, and the original exception is not kept as an inner exception.
                throw new ArgumentException("Path is not valid", name);
            }
        }

        /// <summary>
        /// Checks the Guid to be non-empty <see cref="System.Guid.Empty"/>
        /// </summary>
        /// <param name="guid">The Guid value to compare to Guid.Empty.</param>
        /// <param name="name">The name.</param>
        /// <returns>The guid value</returns>
        /// <exception cref="System.ArgumentException">value is an empty guid</exception>
        public static Guid CheckNotEmpty(Guid guid, string name) {
            if (guid.Equals(Guid.Empty)) {
                throw new ArgumentException("Guid cannot be empty", name ?? string.Empty);
            }
            return guid;
        }

        /// <summary>
        /// Checks the Guid to be non-empty if the value is not null <see cref="System.Guid.Empty"/>
        /// </summary>
        /// <param name="guid">The Guid value to compare to Guid.Empty.</param>
        /// <param name="name">The name.</param>
        /// <returns>The guid value</returns>
        /// <exception cref="System.ArgumentException">value is an empty guid</exception>
        public static Guid? CheckNotEmpty(Guid? guid, string name) {
            // A null Guid? passes. Only a present value equal to Guid.Empty throws.
            if (guid.HasValue && guid.Equals(Guid.Empty)) {
                throw new ArgumentException("Guid cannot be empty", name ?? string.Empty);
            }
            return guid;
        }

        /// <summary>
        /// Checks the enumerator, if provided, to contain one or more elements
        /// </summary>
        /// <param name="enumerator">The enumerator to check</param>
        /// <param name="name">The name of the argument being checked</param>
        /// <returns>The original enumerator value, after pass validation</returns>
        /// <exception cref="System.ArgumentException">empty enumerator</exception>
        public static IEnumerator CheckNotEmpty(IEnumerator enumerator, string name) {
            if (enumerator != null) {
                // MoveNext consumes the first element, so Reset below tries to rewind the
                // enumerator before it goes back to the caller.
                var hasAny = enumerator.MoveNext();
                if (!hasAny) {
                    throw new ArgumentException("IEnumerator cannot be empty", name);
                }
                //reset enumerator, doubt it is needed, but just in case
                enumerator.Reset();
            }
            return enumerator;
        }

        /// <summary>
        /// Checks the enumerator to be none null and not empty
        /// </summary>
        /// <param name="enumerator">The enumerator to check</param>
        /// <param name="name">The name of the argument being checked</param>
        /// <returns>The original enumerator value, after pass validation</returns>
        /// <exception cref="System.ArgumentNullException">The enumerator was null</exception>
        /// <exception cref="System.ArgumentException">empty enumerator</exception>
        public static IEnumerator CheckEnumerator(IEnumerator enumerator, string name) {
            CheckNotNull(enumerator, name);
            return CheckNotEmpty(enumerator, name);
        }

        /// <summary>
        /// Checks the enumerable, if provided, to contain one or more elements
        /// </summary>
        /// <param name="enumerable">The enumerable value instance</param>
        /// <param name="name">The name of the argument being checked</param>
        /// <returns>The original enumerable value, after pass validation</returns>
        /// <exception cref="System.ArgumentException">Enumerable is empty</exception>
        public static IEnumerable CheckNotEmpty(IEnumerable enumerable, string name) {
            if (enumerable != null) {
                // A fresh enumerator is taken from the enumerable, so the probe does not move any
                // enumerator the caller holds. A lazily produced sequence is, however, started
                // once more just for this check.
                if (!enumerable.GetEnumerator().MoveNext()) {
                    throw new ArgumentException("IEnumerator cannot be empty", name);
                }
            }
            return enumerable;
        }

        /// <summary>
        /// Checks the enumerable, if provided, to contain one or more elements
        /// </summary>
        /// <typeparam name="T">type of values enumerable is a list of </typeparam>
        /// <param name="enumerable">The enumerable value instance</param>
        /// <param name="name">The name of the argument being checked</param>
        /// <returns>The original enumerable value, after pass validation</returns>
        /// <exception cref="System.ArgumentException">Enumerable is empty</exception>
        public static IEnumerable<T> CheckNotEmpty<T>(IEnumerable<T> enumerable, string name) {
            if (enumerable != null) {
                // This is the same probe as the non-generic version; the fresh enumerator is not
                // reset, since iterator enumerators do not support Reset.
                if (!enumerable.GetEnumerator().MoveNext()) {
                    throw new ArgumentException("IEnumerator cannot be empty", name);
                }
            }
            return enumerable;
        }

        /// <summary>
        /// Checks the enumerable to be none null and not empty
        /// </summary>
        /// <param name="enumerable">The enumerable value instance.</param>
        /// <param name="name">The name.</param>
        /// <returns>The original value, if passes validation</returns>
        /// <exception cref="System.ArgumentNullException">Null value</exception>
        /// <exception cref="System.ArgumentException">Empty value</exception>
        public static IEnumerable CheckEnumerable(IEnumerable enumerable, string name) {
            // The null check runs first so that null gives ArgumentNullException, since
            // CheckNotEmpty passes null through.
            CheckNotNull(enumerable, name);
            return CheckNotEmpty(enumerable, name);
        }

        /// <summary>
        /// Checks the enumerable to be none null and not empty
        /// </summary>
        /// <typeparam name="T">The type values are the enumerable to contain</typeparam>
        /// <param name="enumerable">The enumerable value instance.</param>
        /// <param name="name">The name.</param>
        /// <returns>The original value, if passes validation</returns>
        /// <exception cref="System.ArgumentNullException">Null value</exception>
        /// <exception cref="System.ArgumentException">Empty value</exception>
        public static IEnumerable<T> CheckEnumerable<T>(IEnumerable<T> enumerable, string name) {
            // The null check runs first so that null gives ArgumentNullException, since
            // CheckNotEmpty passes null through.
            CheckNotNull(enumerable, name);
            return CheckNotEmpty(enumerable, name);
        }

        /// <summary>
        /// Checks short to be a non-zero positive value, [1,32767]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not positive</exception>
        public static short CheckPositive(short value, string name) {
            // The range is [1, 32767], so 0 and every negative short throw.
            return CheckRangeInclusive(value, 1, short.MaxValue, name);
        }

        /// <summary>
        /// Checks short to be a non-negative value, [0,32767]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is negative</exception>
        public static short CheckNotNegative(short value, string name) {
            return CheckRangeInclusive(value, 0, short.MaxValue, name);
        }

        /// <summary>
        /// Checks short to be within the provided range, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (inclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (inclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static short CheckRangeInclusive(short value, short? min, short? max, string name) {
            // Both bounds are optional and inclusive. The casts are safe only because each sits
            // behind its null test.
            if (min != null && value < (int) min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be >= {0}", min));
            }
            if (max != null && value > (int) max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be <= {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks short  to be within the provided range, exclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (exclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (exclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static short CheckRangeExclusive(short value, short? min, short? max, string name) {
            // Both bounds are exclusive. With min 0 and max 10, the values 1 to 9 pass, and 0 and
            // 10 throw.
            if (min != null && value <= (int) min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be > {0}", min));
            }
            if (max != null && value >= (int) max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be < {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks short to be a positive value, [1,32767]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not positive</exception>
        public static short? CheckPositive(short? value, string name) {
            // A null value passes, because the nullable range check returns null before comparing.
            return CheckRangeInclusive(value, 1, short.MaxValue, name);
        }

        /// <summary>
        /// Checks short to be a non-negative value, [0,32767]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is negative</exception>
        public static short? CheckNotNegative(short? value, string name) {
            return CheckRangeInclusive(value, 0, short.MaxValue, name);
        }

        /// <summary>
        /// Checks short? to be within the provided range, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (inclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (inclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static short? CheckRangeInclusive(short? value, short? min, short? max, string name) {
            // Null is treated as "not provided" and passes, whatever the bounds are.
            if (value == null) {
                return value;
            }
            // These are lifted comparisons on nullables. The null tests above keep a missing bound
            // from ever failing a value.
            if (min != null && value < min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be >= {0}", min));
            }
            if (max != null && value > max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be <= {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks short?  to be within the provided range, exclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (exclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (exclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static short? CheckRangeExclusive(short? value, short? min, short? max, string name) {
            // Null is treated as "not provided" and passes, whatever the bounds are.
            if (value == null) {
                return value;
            }
            if (min != null && value <= min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be > {0}", min));
            }
            if (max != null && value >= max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be < {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks integer to be a non-zero positive value, [1,Int32.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not positive</exception>
        public static int CheckPositive(int value, string name) {
            // The range is [1, Int32.MaxValue], so 0 and every negative value throw.
            return CheckRangeInclusive(value, 1, Int32.MaxValue, name);
        }

        /// <summary>
        /// Checks integer to be a non-negative value, [0,Int32.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is negative</exception>
        public static int CheckNotNegative(int value, string name) {
            return CheckRangeInclusive(value, 0, Int32.MaxValue, name);
        }

        /// <summary>
        /// Checks integer to be within the provided range, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (inclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (inclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static int CheckRangeInclusive(int value, int? min, int? max, string name) {
            // Both bounds are optional and inclusive. The casts are safe only because each sits
            // behind its null test.
            if (min != null && value < (int) min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be >= {0}", min));
            }
            if (max != null && value > (int) max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be <= {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks integer to be within the provided range, exclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (exclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (exclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static int CheckRangeExclusive(int value, int? min, int? max, string name) {
            // Both bounds are exclusive, so a value equal to either bound throws.
            if (min != null && value <= (int) min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be > {0}", min));
            }
            if (max != null && value >= (int) max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be < {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks integer to be a non-zero positive value, [1,Int32.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not positive</exception>
        public static int? CheckPositive(int? value, string name) {
            // A null value passes, because the nullable range check returns null before comparing.
            return CheckRangeInclusive(value, 1, Int32.MaxValue, name);
        }

        /// <summary>
        /// Checks integer to be a non-negative value, [0,Int32.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is negative</exception>
        public static int? CheckNotNegative(int? value, string name) {
            return CheckRangeInclusive(value, 0, Int32.MaxValue, name);
        }

        /// <summary>
        /// Checks int? to be within the provided range, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (inclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (inclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static int? CheckRangeInclusive(int? value, int? min, int? max, string name) {
            // Null is treated as "not provided" and passes, whatever the bounds are.
            if (value == null) {
                return value;
            }
            if (min != null && value < min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be >= {0}", min));
            }
            if (max != null && value > max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be <= {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks int? to be within the provided range, exclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (exclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (exclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static int? CheckRangeExclusive(int? value, int? min, int? max, string name) {
            // Null is treated as "not provided" and passes, whatever the bounds are.
            if (value == null) {
                return value;
            }
            if (min != null && value <= min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be > {0}", min));
            }
            if (max != null && value >= max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be < {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks long to be a non-zero positive value, [1,Int64.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not positive</exception>
        public static long CheckPositive(long value, string name) {
            // The range is [1, Int64.MaxValue], so 0 and every negative value throw.
            return CheckRangeInclusive(value, 1, Int64.MaxValue, name);
        }

        /// <summary>
        /// Checks long to be a non-negative value, [0,Int64.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is negative</exception>
        public static long CheckNotNegative(long value, string name) {
            return CheckRangeInclusive(value, 0, Int64.MaxValue, name);
        }

        /// <summary>
        /// Checks long to be within the provided range, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (inclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (inclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static long CheckRangeInclusive(long value, long? min, long? max, string name) {
            // Both bounds are optional and inclusive. The casts are safe only because each sits
            // behind its null test.
            if (min != null && value < (long) min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be >= {0}", min));
            }
            if (max != null && value > (long) max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be <= {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks long to be within the provided range, exclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (exclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (exclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static long CheckRangeExclusive(long value, long? min, long? max, string name) {
            // Both bounds are exclusive, so a value equal to either bound throws.
            if (min != null && value <= (long) min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be > {0}", min));
            }
            if (max != null && value >= (long) max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be < {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks long to be a non-zero positive value, [1,Int64.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not positive</exception>
        public static long? CheckPositive(long? value, string name) {
            // A null value passes, because the nullable range check returns null before comparing.
            return CheckRangeInclusive(value, 1, Int64.MaxValue, name);
        }

        /// <summary>
        /// Checks long to be a non-negative value, [0,Int64.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is negative</exception>
        public static long? CheckNotNegative(long? value, string name) {
            return CheckRangeInclusive(value, 0, Int64.MaxValue, name);
        }

        /// <summary>
        /// Checks long? to be within the provided range, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (inclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (inclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static long? CheckRangeInclusive(long? value, long? min, long? max, string name) {
            // Null is treated as "not provided" and passes, whatever the bounds are.
            if (value == null) {
                return null;
            }
            if (min != null && value < min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be >= {0}", min));
            }
            if (max != null && value > max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be <= {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks long?  to be within the provided range, exclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (exclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (exclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static long? CheckRangeExclusive(long? value, long? min, long? max, string name) {
            // Null is treated as "not provided" and passes, whatever the bounds are.
            if (value == null) {
                return null;
            }
            if (min != null && value <= min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be > {0}", min));
            }
            if (max != null && value >= max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be < {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks ulong to be a non-zero positive value, [1,UInt64.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not positive</exception>
        public static ulong CheckPositive(ulong value, string name) {
            // A ulong can never be negative, so the lower bound of 1 rejects only 0. The upper
            // bound of ulong.MaxValue can never fail.
            return CheckRangeInclusive(value, 1, ulong.MaxValue, name);
        }

        /// <summary>
        /// Checks ulong to be within the provided range, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (inclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (inclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static ulong CheckRangeInclusive(ulong value, ulong? min, ulong? max, string name) {
            // Both bounds are optional and inclusive. The casts are safe only because each sits
            // behind its null test.
            if (min != null && value < (ulong) min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be >= {0}", min));
            }
            if (max != null && value > (ulong) max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be <= {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks ulong to be within the provided range, exclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (exclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (exclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static ulong CheckRangeExclusive(ulong value, ulong? min, ulong? max, string name) {
            // Both bounds are exclusive, so a value equal to either bound throws.
            if (min != null && value <= (ulong) min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be > {0}", min));
            }
            if (max != null && value >= (ulong) max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be < {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks ulong to be a non-zero positive value, [1,UInt64.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not positive</exception>
        public static ulong? CheckPositive(ulong? value, string name) {
            // A null value passes, because the nullable range check returns null before comparing.
            return CheckRangeInclusive(value, 1, ulong.MaxValue, name);
        }


        /// <summary>
        /// Checks ulong? to be within the provided range, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (inclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (inclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static ulong? CheckRangeInclusive(ulong? value, ulong? min, ulong? max, string name) {
            // Null is treated as "not provided" and passes, whatever the bounds are.
            if (value == null) {
                return null;
            }
            if (min != null && value < min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be >= {0}", min));
            }
            if (max != null && value > max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be <= {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks ulong? to be within the provided range, exclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (exclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (exclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static ulong? CheckRangeExclusive(ulong? value, ulong? min, ulong? max, string name) {
            // Null is treated as "not provided" and passes, whatever the bounds are.
            if (value == null) {
                return null;
            }
            if (min != null && value <= min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be > {0}", min));
            }
            if (max != null && value >= max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be < {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks float to be a non-zero positive value, [Single.Epsilon,Single.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not positive</exception>
        public static float CheckPositive(float value, string name) {
            // Zero is rejected along with negatives, and that includes -0f, because -0f compares
            // equal to 0.
            if (value <= 0) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", value));
            }
            return value;
        }

        /// <summary>
        /// Checks float to be a non-negative value, [0,Single.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is negative</exception>
        public static float CheckNotNegative(float value, string name) {
            // The literal 0 converts to a float bound, so [0, Single.MaxValue] is checked. Here
            // -0f passes, because it is not less than 0.
            return CheckRangeInclusive(value, 0, Single.MaxValue, name);
        }

        /// <summary>
        /// Checks float to be within the provided range, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (inclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (inclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static float CheckRangeInclusive(float value, float? min, float? max, string name) {
            // The float bounds are widened to double before comparing. Widening float to double is
            // exact, so the result matches a direct float comparison.
            if (min != null && value < (double) min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be >= {0}", min));
            }
            if (max != null && value > (double) max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be <= {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks float to be within the provided range, exclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (exclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (exclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static float CheckRangeExclusive(float value, float? min, float? max, string name) {
            // Both bounds are exclusive, so a value equal to either bound throws.
            if (min != null && value <= (double) min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be > {0}", min));
            }
            if (max != null && value >= (double) max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be < {0}", max));
            }
            return value;
        }


        /// <summary>
        /// Checks the float to be within the range of 0.0 to 1.0, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The value, if passes validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value outside the 0.0 - 1.0 range</exception>
        public static float CheckNormalized(float value, string name) {
            // The range 0 to 1 is inclusive, so both 0f and 1f pass.
            return CheckRangeInclusive(value, 0f, 1f, name);
        }

        /// <summary>
        /// Checks float? to be a non-zero positive value, [Single.Epsilon,Single.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not positive</exception>
        public static float? CheckPositive(float? value, string name) {
            // For a null value, the lifted `null <= 0` is false, so null passes without an
            // explicit test.
            if (value <= 0) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", value));
            }
            return value;
        }

        /// <summary>
        /// Checks float? to be a non-negative value, [0,Single.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is negative</exception>
        public static float? CheckNotNegative(float? value, string name) {
            return CheckRangeInclusive(value, 0, Single.MaxValue, name);
        }

        /// <summary>
        /// Checks float? to be within the provided range, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (inclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (inclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static float? CheckRangeInclusive(float? value, float? min, float? max, string name) {
            // Null is treated as "not provided" and passes, whatever the bounds are.
            if (value == null) {
                return value;
            }
            if (min != null && value < min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be >= {0}", min));
            }
            if (max != null && value > max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be <= {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks float? to be within the provided range, exclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (exclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (exclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static float? CheckRangeExclusive(float? value, float? min, float? max, string name) {
            // Null is treated as "not provided" and passes, whatever the bounds are.
            if (value == null) {
                return value;
            }
            if (min != null && value <= min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be > {0}", min));
            }
            if (max != null && value >= max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be < {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks the float? to be within the range of 0.0 to 1.0 if it has a value, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The value, if passes validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value outside the 0.0 - 1.0 range</exception>
        public static float? CheckNormalized(float? value, string name) {
            // A null value passes. A present value must lie in 0 to 1 inclusive.
            return CheckRangeInclusive(value, 0f, 1f, name);
        }


        /// <summary>
        /// Checks double to be a non-zero positive value, [Double.Epsilon,Double.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not positive</exception>
        public static double CheckPositive(double value, string name) {
            // Zero is rejected along with negatives, and that includes -0d, because -0d compares
            // equal to 0.
            if (value <= 0) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", value));
            }
            return value;
        }

        /// <summary>
        /// Checks double to be a non-negative value, [0,Double.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is negative</exception>
        public static double CheckNotNegative(double value, string name) {
            // The range checked is [0, Double.MaxValue].
            return CheckRangeInclusive(value, 0, Double.MaxValue, name);
        }

        /// <summary>
        /// Checks double to be within the provided range, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (inclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (inclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static double CheckRangeInclusive(double value, double? min, double? max, string name) {
            // Both bounds are optional and inclusive. The casts are safe only because each sits
            // behind its null test.
            if (min != null && value < (double) min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be >= {0}", min));
            }
            if (max != null && value > (double) max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be <= {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks double to be within the provided range, exclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (exclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (exclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static double CheckRangeExclusive(double value, double? min, double? max, string name) {
            // Both bounds are exclusive, so a value equal to either bound throws.
            if (min != null && value <= (double) min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be > {0}", min));
            }
            if (max != null && value >= (double) max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be < {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks the double to be within the range of 0.0 to 1.0, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Value outside the 0.0 - 1.0 range</exception>
        public static void CheckNormalized(double value, string name) {
            // Unlike the other CheckNormalized overloads, this one returns nothing, so it cannot
            // wrap an assignment.
            CheckRangeInclusive(value, 0d, 1d, name);
        }

        /// <summary>
        /// Checks double? to be a non-zero positive value, [Double.Epsilon,Double.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not positive</exception>
        public static double? CheckPositive(double? value, string name) {
            // For a null value, the lifted `null <= 0` is false, so null passes without an
            // explicit test.
            if (value <= 0) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", value));
            }
            return value;
        }

        /// <summary>
        /// Checks double? to be a non-negative value, [0,Double.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is negative</exception>
        public static double? CheckNotNegative(double? value, string name) {
            return CheckRangeInclusive(value, 0, Double.MaxValue, name);
        }

        /// <summary>
        /// Checks double? to be within the provided range, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (inclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (inclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static double? CheckRangeInclusive(double? value, double? min, double? max, string name) {
            // Null is treated as "not provided" and passes, whatever the bounds are.
            if (value == null) {
                return value;
            }
            if (min != null && value < min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be >= {0}", min));
            }
            if (max != null && value > max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be <= {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks double? to be within the provided range, exclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (exclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (exclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static double? CheckRangeExclusive(double? value, double? min, double? max, string name) {
            // Null is treated as "not provided" and passes, whatever the bounds are.
            if (value == null) {
                return value;
            }
            if (min != null && value <= min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be > {0}", min));
            }
            if (max != null && value >= max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be < {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks the double? to be within the range of 0.0 to 1.0 if it has a value, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The value, if passes validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value outside the 0.0 - 1.0 range</exception>
        public static double? CheckNormalized(double? value, string name) {
            // A null value passes. A present value must lie in 0 to 1 inclusive.
            return CheckRangeInclusive(value, 0d, 1d, name);
        }


        /// <summary>
        /// Checks decimal to be a non-zero positive value, (0.0,Decimal.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not positive</exception>
        public static decimal CheckPositive(decimal value, string name) {
            // A decimal compares by value, not by scale, so 0m, 0.0m and 0.00m are all rejected.
            if (value <= 0.0m) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", value));
            }
            return value;
        }

        /// <summary>
        /// Checks decimal to be a non-negative value, [0.0,Decimal.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is negative</exception>
        public static decimal CheckNotNegative(decimal value, string name) {
            // The range checked is [0, Decimal.MaxValue].
            return CheckRangeInclusive(value, 0.0m, Decimal.MaxValue, name);
        }

        /// <summary>
        /// Checks decimal to be within the provided range, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (inclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (inclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static decimal CheckRangeInclusive(decimal value, decimal? min, decimal? max, string name) {
            // Both bounds are optional and inclusive. The casts are safe only because each sits
            // behind its null test.
            if (min != null && value < (decimal) min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be >= {0}", min));
            }
            if (max != null && value > (decimal) max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be <= {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks decimal to be within the provided range, exclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (exclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (exclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static decimal CheckRangeExclusive(decimal value, decimal? min, decimal? max, string name) {
            // Both bounds are exclusive, so a value equal to either bound throws.
            if (min != null && value <= (decimal) min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be > {0}", min));
            }
            if (max != null && value >= (decimal) max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be < {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks the decimal to be within the range of 0.0 to 1.0, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The value, if passes validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value outside the 0.0 - 1.0 range</exception>
        public static decimal CheckNormalized(decimal value, string name) {
            // The range 0 to 1 is inclusive, so both 0m and 1m pass.
            return CheckRangeInclusive(value, 0.0m, 1.0m, name);
        }

        /// <summary>
        /// Checks decimal? to be a non-zero positive value, (0.0,Decimal.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not positive</exception>
        public static decimal? CheckPositive(decimal? value, string name) {
            // Null is treated as "not provided" and passes. Only a present value of zero or less
            // throws.
            if (value == null) {
                return value;
            }
            if (value <= 0.0m) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", value));
            }
            return value;
        }

        /// <summary>
        /// Checks decimal? to be a non-negative value, [0.0,Decimal.MaxValue]
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is negative</exception>
        public static decimal? CheckNotNegative(decimal? value, string name) {
            return CheckRangeInclusive(value, 0.0m, Decimal.MaxValue, name);
        }

        /// <summary>
        /// Checks decimal? to be within the provided range, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (inclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (inclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static decimal? CheckRangeInclusive(decimal? value, decimal? min, decimal? max, string name) {
            // Null is treated as "not provided" and passes, whatever the bounds are.
            if (value == null) {
                return value;
            }
            if (min != null && value < min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be >= {0}", min));
            }
            if (max != null && value > max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be <= {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks decimal? to be within the provided range, exclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="min">The minimum value (exclusive) or null for no minimum</param>
        /// <param name="max">The maximum value (exclusive) or null for no maximum</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is not within in the range</exception>
        public static decimal? CheckRangeExclusive(decimal? value, decimal? min, decimal? max, string name) {
            // Null is treated as "not provided" and passes, whatever the bounds are.
            if (value == null) {
                return value;
            }
            if (min != null && value <= min) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be > {0}", min));
            }
            if (max != null && value >= max) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, String.Format("Value must be < {0}", max));
            }
            return value;
        }

        /// <summary>
        /// Checks the decimal? to be within the range of 0.0 to 1.0 if it has a value, inclusively
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The value, if passes validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value outside the 0.0 - 1.0 range</exception>
        public static decimal? CheckNormalized(decimal? value, string name) {
            // A null value passes. A present value must lie in 0 to 1 inclusive.
            return CheckRangeInclusive(value, 0.0m, 1.0m, name);
        }

        /// <summary>
        /// Checks the integer to be non-zero
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is zero</exception>
        public static int CheckNotZero(int value, string name) {
            if (value == 0) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, "Value cannot be 0");
            }
            return value;
        }

        /// <summary>
        /// Checks the integer? to be non-zero if it has a value
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is zero</exception>
        public static int? CheckNotZero(int? value, string name) {
            // Null passes. Only a present value of 0 throws.
            if (value != null && value == 0) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, "Value cannot be 0");
            }
            return value;
        }

        /// <summary>
        /// Checks the float to be non-zero
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is zero</exception>
        public static float CheckNotZero(float value, string name) {
            // This is exact equality, so -0f is rejected but tiny non-zero values such as 1e-30f
            // pass.
            if (value == 0) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, "Value cannot be 0");
            }
            return value;
        }

        /// <summary>
        /// Checks the char to be non-zero
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <param name="name">The arguments name.</param>
        /// <returns>The original value, if pass validation</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Value is zero</exception>
        public static char CheckNotZero(char value, string name) {
            // Only the NUL character, '\0', is rejected.
            if (value == 0) {
                throw new ArgumentOutOfRangeException(name ?? string.Empty, "Value cannot be 0");
            }
            return value;
        }


        /// <summary>
        /// This overload binds only when the argument's static type is IList&lt;object&gt;.
        /// Emptiness is judged by Count, without enumerating. A null list is not treated as "not
        /// provided" here, unlike the array and enumerable overloads.
        /// </summary>
        public static IList<object> CheckNotEmpty(IList<object> list, string name) {
            if (list.Count == 0) {
                throw new ArgumentException("Empty List", name);
            }

            return list;
        }


        public static IDictionary<string, object> CheckNotEmpty(IDictionary<string, object> myDict, string name) {
            // Emptiness is judged by probing an enumerator rather than by Count. A null dictionary
            // is not treated as "not provided" here, unlike the array and enumerable overloads.
            if (!myDict.GetEnumerator().MoveNext()) {
                throw new ArgumentException("Empty Dictionary", name);
            }

            return myDict;
        }
    }
}
