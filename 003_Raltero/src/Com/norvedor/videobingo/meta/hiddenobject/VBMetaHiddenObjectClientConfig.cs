/*
 * Declares a hidden-object client config type that adds nothing to VBClientConfig.
 */
namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class VBMetaHiddenObjectClientConfig : VBClientConfig
    {
      
    }
}
