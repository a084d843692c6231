/*
 * Signal carrying a MetaObjectInfo payload, bound as one shared instance in the binder.
 */
using com.norvedor.videobingo.model;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class ShowSidebarItem : Signal<MetaObjectInfo>
    {

    }
}
