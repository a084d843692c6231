/*
 * Clears every binding in this context's container when its GameObject is destroyed.
 */
using Zenject;

namespace Raltero.Modules.Games.Zenject
{
    public class PrefabContext: GameObjectContext
    {
        private void OnDestroy()
        {
            Container.UnbindAll();
        }
    }
}
