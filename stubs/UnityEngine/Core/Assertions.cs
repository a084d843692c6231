// Stand-in for UnityEngine.Assertions (Unity engine): Assert (throws AssertionException), Must extensions
using System;
using System.Collections.Generic;

namespace UnityEngine.Assertions
{
    public class AssertionException : Exception
    {
        readonly string m_UserMessage;
        public AssertionException(string message, string userMessage) : base(message) { m_UserMessage = userMessage; }
        public override string Message => m_UserMessage == null ? base.Message : base.Message + "\n" + m_UserMessage;
    }

    public static class Assert
    {
        /// <summary>
        /// Setting this to false changes nothing here; in Unity a failed assertion then logs an
        /// error instead of throwing.
        /// </summary>
        [Obsolete("Assertions always throw here")] public static bool raiseExceptions = true;

        /// <summary>
        /// These checks always run, whereas Unity's Assert methods are compiled out of builds that
        /// do not define UNITY_ASSERTIONS.
        /// </summary>
        static void Fail(string message, string userMessage) => throw new AssertionException(message, userMessage);

        public static void IsTrue(bool condition) => IsTrue(condition, null);
        public static void IsTrue(bool condition, string message) { if (!condition) Fail("Value was False", message); }
        public static void IsFalse(bool condition) => IsFalse(condition, null);
        public static void IsFalse(bool condition, string message) { if (condition) Fail("Value was True", message); }

        public static void IsNull<T>(T value) where T : class => IsNull(value, null);
        public static void IsNull<T>(T value, string message) where T : class
        {
            if (value is Object o ? o != null : value != null) Fail("Value was not Null", message);
        }
        public static void IsNotNull<T>(T value) where T : class => IsNotNull(value, null);
        public static void IsNotNull<T>(T value, string message) where T : class
        {
            if (value is Object o ? o == null : value == null) Fail("Value was Null", message);
        }

        public static void AreEqual<T>(T expected, T actual) => AreEqual(expected, actual, null);
        public static void AreEqual<T>(T expected, T actual, string message)
        {
            if (!EqualityComparer<T>.Default.Equals(expected, actual)) Fail($"Values are not equal.\nExpected: {expected} == {actual}", message);
        }
        public static void AreNotEqual<T>(T expected, T actual) => AreNotEqual(expected, actual, null);
        public static void AreNotEqual<T>(T expected, T actual, string message)
        {
            if (EqualityComparer<T>.Default.Equals(expected, actual)) Fail($"Values are equal.\nExpected: {expected} != {actual}", message);
        }
        public static void AreApproximatelyEqual(float expected, float actual, float tolerance = 1E-05f, string message = null)
        {
            if (Math.Abs(actual - expected) > tolerance) Fail($"Values are not close enough.\nExpected: {expected} == {actual}", message);
        }
        public static void AreApproximatelyEqual(float expected, float actual, string message) => AreApproximatelyEqual(expected, actual, 1E-05f, message);
        public static void AreNotApproximatelyEqual(float expected, float actual, float tolerance = 1E-05f, string message = null)
        {
            if (Math.Abs(actual - expected) <= tolerance) Fail($"Values are too close.\nExpected: {expected} != {actual}", message);
        }
    }
}

namespace UnityEngine.Assertions.Must
{
    public static class MustExtensions
    {
        public static void MustBeTrue(this bool value, string message = null) => Assert.IsTrue(value, message);
        public static void MustBeFalse(this bool value, string message = null) => Assert.IsFalse(value, message);
        public static void MustBeEqual<T>(this T actual, T expected, string message = null) => Assert.AreEqual(expected, actual, message);
        public static void MustNotBeEqual<T>(this T actual, T expected, string message = null) => Assert.AreNotEqual(expected, actual, message);
        public static void MustBeNull<T>(this T expected, string message = null) where T : class => Assert.IsNull(expected, message);
        public static void MustNotBeNull<T>(this T expected, string message = null) where T : class => Assert.IsNotNull(expected, message);
    }
}
