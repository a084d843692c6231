using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Base for the commands that show a tutorial dialog: a subclass names the object and attaches
    /// its view; this base builds one popup object per entry of the vo, hands the dialog its vo and
    /// adds it through the DialogManager.
    /// </summary>
    public class VBFTUEDialogCommand : VBDialogCommand
    {
        [Inject] public FTUEDialogVO vo { get; set; }
        [Inject] public CommonGameObjectRefs commonGameObjectRefs { get; set; }

        public override void Execute()
        {
            base.Execute();

            GameObject go = new GameObject();
            go.transform.SetParent(dialogManager.transform, false);
            FTUEDialog dialog = AttachView(go);
            dialog.dialogManager = dialogManager;
            dialog.commonGameObjectRefs = commonGameObjectRefs;
            dialog.dialogs = new System.Collections.Generic.List<GameObject>();
            foreach (FTUEDailogData popup in vo.popups)
            {
                GameObject popupGo = new GameObject(popup.assetName);
                popupGo.transform.SetParent(go.transform, false);
                popupGo.SetActive(false);
                dialog.dialogs.Add(popupGo);
            }
            dialog.vo = vo;
            dialog.ForceInitView();
            dialogManager.AddDialog(dialog);
        }

        protected virtual FTUEDialog AttachView(GameObject go)
        {
            return go.AddComponent<FTUEDialog>();
        }
    }
}
