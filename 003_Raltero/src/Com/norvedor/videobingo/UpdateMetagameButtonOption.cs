/*
 * A signal carrying an E_Metagame_Button_Options value for the metagame button.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class UpdateMetagameButtonOption : Signal<E_Metagame_Button_Options>
    {
    }
}
