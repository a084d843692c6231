/*
 * An exception thrown when a named host notification dictionary is not found. Its message includes
 * the name.
 */
using System;
using UnityEngine;

namespace Raltero.Modules.HostNotifications
{
    public class MissingNotificationDictionaryException : Exception
    {
        public MissingNotificationDictionaryException(String name) : base("The given host notification dictionary (" + name + ") doesn't exist.")
        {
        }
    }
}
