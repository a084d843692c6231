// Stand-in for SRDebugger (in-game debug panel) and SRF: SROptions, its attributes, SRDebug.Instance option containers.
using System;
using System.Collections.Generic;
using System.ComponentModel;

public partial class SROptions : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Field)]
    public sealed class DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
    {
        public DisplayNameAttribute(string displayName) : base(displayName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Field)]
    public sealed class SortAttribute : Attribute
    {
        public readonly int SortPriority;

        public SortAttribute(int priority)
        {
            SortPriority = priority;
        }
    }
}

public static class SRDebug
{
    /// <summary>
    /// Created at once in this stub, unlike SRDebugger, where Instance stays null until
    /// SRDebug.Init runs.
    /// </summary>
    public static SRDebugger.IDebugService Instance { get; } = new SRDebugger.DebugService();
}

namespace SRDebugger
{
    public interface IDebugService
    {
        IReadOnlyList<object> OptionContainers { get; }
        void AddOptionContainer(object container);
        void RemoveOptionContainer(object container);
    }

    internal sealed class DebugService : IDebugService
    {
        private readonly List<object> _containers = new List<object>();

        public IReadOnlyList<object> OptionContainers => _containers;

        public void AddOptionContainer(object container)
        {
            if (container == null) throw new ArgumentNullException(nameof(container));
            if (!_containers.Contains(container)) _containers.Add(container);
        }

        public void RemoveOptionContainer(object container)
        {
            _containers.Remove(container);
        }
    }
}

namespace SRDebugger.Internal
{
}

namespace SRF
{
}
