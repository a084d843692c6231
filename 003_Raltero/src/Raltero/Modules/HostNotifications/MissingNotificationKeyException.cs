/*
 * An exception thrown when a notification key is not found in a dictionary. Its message includes
 * that key.
 */
using System;
using UnityEngine;

namespace Raltero.Modules.HostNotifications
{
    public class MissingNotificationKeyException : Exception
    {
        public MissingNotificationKeyException(String key) : base("The given notification key (" + key + ") doesn't exist.")
        {
        }
    }
}
