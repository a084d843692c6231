/*
 * Signal carrying an OptionsVO; the binder runs UpdateSelectedDecorativeOptionCommand on each
 * dispatch.
 */
using com.norvedor.videobingo.model;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class OnSelectDecorativeOption : Signal<OptionsVO>
    {

    }
}
