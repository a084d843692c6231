/*
 * Signal carrying an E_NPC_AnimState, handled by MetaSagaMapMediator.PlayNPCAnimation.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class PlaySagaNPCAnimationSignal : Signal<E_NPC_AnimState>
    {
        public PlaySagaNPCAnimationSignal()
        {
        }
    }
}
