/*
 * Reward dialog panel that plays a completion sound and scales itself in from zero when shown,
 * then scales back out and deactivates when hidden. It also exposes setters for its badge image,
 * badge name and coins text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.collection1
{
    public class PanelPuzzleRewardView : DialogSceneView
    {
        public Image ImgReward;
        public Text TxtReward;

        public Text TxtCoins;
        public RectTransform coinAnimStartMarker;
        public Button BtnClose;

        [HideInInspector]
        public VBAudioController vbAudioController;

        public override bool InitView()
        {

            return base.InitView();
        }

        public override void Cleanup()
        {
            try
            {
                // Destroy on these references removes the components, not their GameObjects.
                Destroy(ImgReward);
                Destroy(BtnClose);
                BtnClose = null;
            }
            catch (System.Exception e)
            {

                VBLog.LogHandledException(new LogException("[PanelPuzzleRewardView]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
        internal void SetBadgeImage(Sprite spr)
        {
            ImgReward.sprite = spr;
        }
        internal void SetCoins(string str)
        {
            TxtCoins.text = str;
        }

        internal void SetBadgeName(string str)
        {
            TxtReward.text = str;
        }


        internal void ShowQuick()
        {
            // The sound plays before activation, so vbAudioController must already be set; the
            // mediator's OnInit only calls HideQuick.
            vbAudioController.PlaySound("SFX_Node_Complete",false);
            gameObject.SetActive(true);
        }
        internal void HideQuick()
        {
            gameObject.SetActive(false);
        }


        internal void ShowAnimate()
        {
            ShowQuick();
            MetaUtility.AnimateScale(gameObject, 0f, 1f, 0.3f, null, LeanTweenType.easeOutCirc);
        }

        internal void HideAnimate()
        {
            // HideQuick is the completion callback, so the object stays active until the 0.3 s
            // scale-down ends.
            MetaUtility.AnimateScale(gameObject, 1, 0, 0.3f, HideQuick,LeanTweenType.easeInCirc);
        }
        public override void OnShow()
        {
            base.OnShow();
            ShowAnimate();
        }
        public override void OnHide()
        {
            base.OnHide();
            HideAnimate();
        }
    }
}
