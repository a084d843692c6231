/*
 * Gives the Zenject container of a SceneContext found in the scene; the context is cached after
 * the first lookup and looked up again once it is destroyed.
 */
using Zenject;

namespace Frame.Debugger
{
    public static class SRFrameUtil
    {
        private static SceneContext _sceneContext;
        public static DiContainer GetContainer() {
            if(_sceneContext == null) {
                _sceneContext = UnityEngine.Object.FindObjectOfType<SceneContext>();
            }
            return _sceneContext.Container;
        }
    }
}
