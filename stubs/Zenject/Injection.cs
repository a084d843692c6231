// Stand-in for Zenject (dependency injection for Unity): InjectContext and the reflection that finds what a type wants injected.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenject
{
    /// <summary>Describes one lookup: what is wanted, by whom, from which container.</summary>
    public class InjectContext
    {
        public InjectContext()
        {
        }

        public InjectContext(DiContainer container, Type memberType)
            : this(container, memberType, null)
        {
        }

        public InjectContext(DiContainer container, Type memberType, object identifier)
            : this(container, memberType, identifier, false)
        {
        }

        public InjectContext(DiContainer container, Type memberType, object identifier, bool optional)
        {
            Container = container;
            MemberType = memberType;
            Identifier = identifier;
            Optional = optional;
        }

        public DiContainer Container { get; set; }
        public Type MemberType { get; set; }
        public object Identifier { get; set; }
        public string MemberName { get; set; }
        public Type ObjectType { get; set; }
        public object ObjectInstance { get; set; }
        public bool Optional { get; set; }
        public InjectSources SourceType { get; set; }
        public InjectContext ParentContext { get; set; }

        public IEnumerable<InjectContext> ParentContextsAndSelf
        {
            get
            {
                for (var context = this; context != null; context = context.ParentContext)
                {
                    yield return context;
                }
            }
        }

        internal InjectContext CreateSubContext(Type memberType, object identifier)
        {
            return new InjectContext(Container, memberType, identifier)
            {
                ObjectType = MemberType,
                ParentContext = this,
            };
        }
    }

    /// <summary>One injectable field, property or parameter.</summary>
    internal class InjectableMember
    {
        public Type MemberType;
        public string Name;
        public object Identifier;
        public bool Optional;
        public InjectSources Source;
        public bool HasDefaultValue;
        public object DefaultValue;
        public Action<object, object> Setter;
    }

    internal class InjectableMethod
    {
        public MethodInfo Method;
        public List<InjectableMember> Parameters;
    }

    /// <summary>What the container needs to know about a type to build and inject it (cached per type).</summary>
    internal class InjectTypeInfo
    {
        private static readonly Dictionary<Type, InjectTypeInfo> Cache = new Dictionary<Type, InjectTypeInfo>();

        public ConstructorInfo Constructor;
        public List<InjectableMember> ConstructorParameters = new List<InjectableMember>();
        public List<InjectableMember> FieldsAndProperties = new List<InjectableMember>();
        public List<InjectableMethod> Methods = new List<InjectableMethod>();

        public static InjectTypeInfo Get(Type type)
        {
            lock (Cache)
            {
                if (!Cache.TryGetValue(type, out var info))
                {
                    info = Analyze(type);
                    Cache[type] = info;
                }
                return info;
            }
        }

        private static InjectTypeInfo Analyze(Type type)
        {
            var info = new InjectTypeInfo();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

            if (!type.IsAbstract && !type.IsInterface)
            {
                info.Constructor = ChooseConstructor(type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
                if (info.Constructor != null)
                {
                    info.ConstructorParameters = info.Constructor.GetParameters().Select(ForParameter).ToList();
                }
            }

            // Base classes first, as their members are expected to be ready for the derived ones.
            var hierarchy = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                hierarchy.Insert(0, t);
            }

            foreach (var t in hierarchy)
            {
                foreach (var field in t.GetFields(flags))
                {
                    var attr = field.GetCustomAttribute<InjectAttributeBase>();
                    if (attr != null)
                    {
                        var member = ForAttribute(attr, field.FieldType, field.Name);
                        member.Setter = field.SetValue;
                        info.FieldsAndProperties.Add(member);
                    }
                }

                foreach (var property in t.GetProperties(flags))
                {
                    var attr = property.GetCustomAttribute<InjectAttributeBase>();
                    if (attr != null)
                    {
                        var member = ForAttribute(attr, property.PropertyType, property.Name);
                        member.Setter = PropertySetter(t, property);
                        info.FieldsAndProperties.Add(member);
                    }
                }
            }

            foreach (var t in hierarchy)
            {
                foreach (var method in t.GetMethods(flags))
                {
                    var methodAttr = method.GetCustomAttribute<InjectAttributeBase>();
                    if (methodAttr != null)
                    {
                        // [InjectOptional] on a method makes each of its parameters optional.
                        var parameters = method.GetParameters().Select(ForParameter).ToList();
                        parameters.ForEach(p => p.Optional |= methodAttr.Optional);
                        info.Methods.Add(new InjectableMethod
                        {
                            Method = method,
                            Parameters = parameters,
                        });
                    }
                }
            }

            return info;
        }

        private static ConstructorInfo ChooseConstructor(ConstructorInfo[] constructors)
        {
            if (constructors.Length == 0)
            {
                return null;
            }
            if (constructors.Length == 1)
            {
                return constructors[0];
            }

            var marked = constructors.Where(c => c.GetCustomAttribute<InjectAttribute>() != null).ToList();
            if (marked.Count == 1)
            {
                return marked[0];
            }

            var publicOnes = constructors.Where(c => c.IsPublic).ToList();
            if (publicOnes.Count == 1)
            {
                return publicOnes[0];
            }

            return (publicOnes.Count > 0 ? publicOnes : constructors.ToList())
                .OrderBy(c => c.GetParameters().Length).First();
        }

        private static Action<object, object> PropertySetter(Type declaringType, PropertyInfo property)
        {
            if (property.GetSetMethod(true) != null)
            {
                return property.SetValue;
            }

            // A get-only auto-property is written through its backing field.
            var backingField = declaringType.GetField("<" + property.Name + ">k__BackingField",
                BindingFlags.Instance | BindingFlags.NonPublic);
            if (backingField == null)
            {
                throw new ZenjectException($"Property '{property.Name}' of '{declaringType}' has [Inject] but cannot be set");
            }
            return backingField.SetValue;
        }

        private static InjectableMember ForAttribute(InjectAttributeBase attr, Type memberType, string name)
        {
            return new InjectableMember
            {
                MemberType = memberType,
                Name = name,
                Identifier = attr.Id,
                Optional = attr.Optional,
                Source = attr.Source,
            };
        }

        private static InjectableMember ForParameter(ParameterInfo parameter)
        {
            var attr = parameter.GetCustomAttribute<InjectAttributeBase>();
            return new InjectableMember
            {
                MemberType = parameter.ParameterType,
                Name = parameter.Name,
                Identifier = attr?.Id,
                // A parameter with a default value is optional, as it can fall back to that value.
                Optional = (attr != null && attr.Optional) || parameter.HasDefaultValue,
                Source = attr?.Source ?? InjectSources.Any,
                HasDefaultValue = parameter.HasDefaultValue,
                DefaultValue = parameter.HasDefaultValue ? parameter.DefaultValue : null,
            };
        }
    }
}
