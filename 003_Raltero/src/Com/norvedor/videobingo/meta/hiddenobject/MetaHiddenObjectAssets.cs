/*
 * Holds one reference cache for hidden-object assets; the binder binds it as a single instance.
 */
namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaHiddenObjectAssets
    {
        public HiddenObjectReferenceCache References { get; set; }
    }
}
