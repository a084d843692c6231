/*
 * Base asset with a serialized id; each subclass must report its concept type and version and say
 * whether it is valid.
 */
using UnityEngine;

namespace Frame.Content
{
    public abstract class ContentAssetDefinition : ScriptableObject
    {
        [SerializeField] protected string id;

        public string Id { get { return id; } }

        public abstract string GetConceptType();
        public abstract string GetVersion();

        public abstract bool Validate();
    }
}
