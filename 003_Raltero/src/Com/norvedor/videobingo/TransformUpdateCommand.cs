/*
 * Repositions UI elements of the wager screen and main game from transform config, then dispatches
 * the game initialisation signal and releases itself. UpdateTransform walks the config tree
 * starting from the node looked up with the root's key. For each node it finds the path under the
 * root and hands the RectTransform to UpdateRectTransform, which sets anchored position and pivot.
 */
using com.norvedor.videobingo;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
    public class TransformUpdateCommand : VBCommand
    {
        [Inject]
        public UIConfigModel uiConfigModel { get; set; }
        [Inject]
        public ConfigModel configModel { get; set; }
        [Inject]
        public AssetManager assetManager { get; set; }
        [Inject]
        public InitGameSignal InitGameSignal { get; set; }

        public override void Execute()
        {
            UpdateTransform(ReferenceCache.instance.gameObjectRefs.GetWagerScreen(ConfigModel.DeviceType), uiConfigModel.GetKeyForWagerScreen());
            UpdateTransform(ReferenceCache.instance.gameObjectRefs.GetMainGame(ConfigModel.DeviceType), uiConfigModel.GetKeyForMainGame());

            InitGameSignal.Dispatch();

            Release();
        }

        private void UpdateTransform(GameObject rootGameObject, string key)
        {
            Transform t = rootGameObject.transform;
            KTree tree = uiConfigModel.GetTransformData(key);
            KTreeNode currNode = uiConfigModel.GetTransformNodeFor(key, key);
            while (currNode != null)
            {
                UIRectTransformVO vo = (UIRectTransformVO) currNode.data;

                // Every configured path must resolve under the root and carry a RectTransform.
                Transform newT = t.Find(vo.path);
                UpdateRectTransform(vo, newT.GetComponent<RectTransform>());

                currNode = tree.GetNext(currNode);
            }
        }


        private void UpdateRectTransform(UIRectTransformVO vo, RectTransform rectTransform)
        {
            // The config's anchor value is written to anchoredPosition, not to the anchor min or
            // max.
            rectTransform.anchoredPosition = new Vector2(vo.anchor.x, vo.anchor.y);
            rectTransform.pivot = new Vector2(vo.pivot.x, vo.pivot.y);
        }


    }
}
