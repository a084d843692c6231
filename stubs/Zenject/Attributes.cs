// Stand-in for Zenject (dependency injection for Unity): [Inject], [InjectOptional], InjectSources, ZenjectException.
using System;

namespace Zenject
{
    /// <summary>Where a dependency is looked up: this container and its parents, only this one, or only the parents.</summary>
    public enum InjectSources
    {
        Any,
        Local,
        Parent,
        AnyParent,
    }

    public abstract class InjectAttributeBase : Attribute
    {
        public object Id { get; set; }
        public bool Optional { get; set; }
        public InjectSources Source { get; set; }
    }

    /// <summary>Marks a constructor, field, property, method or parameter for injection.</summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Parameter
        | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class InjectAttribute : InjectAttributeBase
    {
    }

    /// <summary>Like [Inject], but a missing binding leaves the member at its default instead of failing.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field,
        AllowMultiple = false)]
    public class InjectOptionalAttribute : InjectAttributeBase
    {
        public InjectOptionalAttribute()
        {
            Optional = true;
        }
    }

    public class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message)
        {
        }

        public ZenjectException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
