/*
 * IsEmpty is true for null or a zero-length string; whitespace counts as non-empty.
 */
using System;
using System.Net.Sockets;
using System.Security.Cryptography;
using UniRx;

namespace Seam.SDK.Utils
{
    public class UtilValidate
    {
        public static bool IsEmpty(string value)
        {
            return (value == null || value.Equals(""));
        }
    }
}
