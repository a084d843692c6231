/*
 * Big-win dialog view that fills its description from the loaded value object and puts itself back
 * where it stood at init.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class BigWinDialogView : DialogSceneView
    {
        public Vector3 resetPosition;
        public Button BtnShare;
        public Button BtnClose;
        public BigWinDialogVO dialogVO;
        public Text _Description;

        public override bool InitView()
        {
            base.InitView();
            // Captured at init and restored in OnUnload.
            resetPosition = transform.position;
            return true;
        }

        public override void OnLoad()
        {
            base.OnLoad();
            // The cast throws if vo is set to any other IDialogVO type.
            dialogVO = (BigWinDialogVO)vo;
            // An empty or null text keeps whatever the Text already shows.
            if (!string.IsNullOrEmpty(dialogVO._BigWinText)) _Description.text = dialogVO._BigWinText;
        }

        public override void OnUnload()
        {
            base.OnUnload();
            transform.position = resetPosition;
        }
    }
}
