/*
 * Marks an interface, class or property with a Type to deserialize as; only one may be applied per
 * target.
 */
using System;

namespace Seam.SDK.Utils.Json
{
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false)]
    public class JsonDeserializeAsTypeAttribute : Attribute
    {
        public JsonDeserializeAsTypeAttribute(Type deserializeAs)
        {
            DeserializeAsType = deserializeAs;
        }

        public Type DeserializeAsType { get; private set; }
    }
}
