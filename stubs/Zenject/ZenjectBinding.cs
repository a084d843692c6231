// Stand-in for Zenject (dependency injection for Unity): ZenjectBinding, a component binding other components of a prefab or scene into its context.
using UnityEngine;

namespace Zenject
{
    /// <summary>Binds each listed component as its own type into the nearest context above it, before that context's installers run.</summary>
    public class ZenjectBinding : MonoBehaviour
    {
        [SerializeField] private Component[] _components = new Component[0];

        public Component[] Components
        {
            get { return _components; }
        }
    }
}
