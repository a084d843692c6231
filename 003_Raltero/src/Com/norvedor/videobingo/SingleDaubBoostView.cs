/*
 * Drives the single-daub powerup panel. Pressing its button raises onSingleDaubBoostSelected. The
 * panel shows and hides with PopIn and PopOut animations, and a Spine skeleton's Idle and Main
 * animations are chosen from the number of single daubs bought. Play runs the Main animation,
 * spawns a particle burst partway through and calls the completion callback. It then returns to
 * idle, or hides the panel when no single daub is left. InitView must run before Show, Hide or
 * Play, since it creates the signal and finds the Animation and SkeletonAnimation.
 */
using System.Collections;
using FrameLib;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
    public class SingleDaubBoostView :VBSceneView {
        
        public delegate void OnAnimationComplete();
        
        private OnAnimationComplete _animationCompleteCallback;
        
        public zenject.Signal onSingleDaubBoostSelected;
        public GameObject singleDaubPanel;
        public Button purchaseButton;
        public GameObject purchaseButtonBuy;
        public GameObject purchaseButtonBuyCredit;
        public GameObject purchaseButtonFTUE;
        /// <summary>
        /// Seconds before the end of the Main animation at which the particle burst is spawned.
        /// </summary>
        public float particleBurstDelay = 3.5f;
        public GameObject particleBurstPrefab;
        public Transform particleBurstMarker;
        
        private SkeletonAnimation _skeletonAnimation;
        private Animation _panelAnim;
        private float _currentAnimDuration;
        
        [HideInInspector] 
        public VBAudioController vbAudioController;

        [InjectAttribute] 
        public BoostsModel boostsModel { get; set; }

        public RectTransform resetTransform;

        public bool IsCreditsEnabled { get; set; }

        public override void OnToggle(bool val)
        {
            base.OnToggle(val);
            // The purchase button follows the panel's toggle state directly.
            purchaseButton.interactable = val;
        }

        public override void ResetView(ResetViewVO vo)
        {
            ShowFTUEButtons(false);
            base.ResetView(vo);
        }
        
        public override void ResetViewPosition(ResetViewPositionVO vo)
        {
            base.ResetViewPosition(vo);
            // Takes only x from resetTransform and keeps the current y and z.
            transform.localPosition = new Vector3(resetTransform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        }
        
        public override void PlayGameStartAnim(GameStartDataVO vo)
        {
            base.PlayGameStartAnim(vo);
            // Tweens the panel back to its initial x over the start animation's duration.
            LeanTween.moveLocalX(gameObject, initPosition.x, vo.animDuration);
        }

        public override bool InitView()
        {
            base.InitView();
            
            UIObjectId = UIConstants.MAIN_GAME_EAGLE_POWERUP_PANEL;
            onSingleDaubBoostSelected = new zenject.Signal();
            _panelAnim = GetComponentInChildren<Animation>();
            // The true argument includes inactive children in the search. The "UI" sorting layer
            // draws the Spine mesh with the UI.
            _skeletonAnimation = GetComponentInChildren<SkeletonAnimation>(true);
            if (_skeletonAnimation != null)
            {
                _skeletonAnimation.gameObject.GetComponent<MeshRenderer>().sortingLayerName = "UI";
            }
            
            ShowFTUEButtons(false);
            SetButtonInteractable(false);
            
            // The panel stays inactive until Show finds a single daub available.
            singleDaubPanel.SetActive(false);
            
            return true;
        }

        public override void Cleanup()
        {
            this.onSingleDaubBoostSelected = null;
            this._skeletonAnimation = null;
            this._panelAnim = null;
            
            base.Cleanup();
        }

        public void OnSingleDaubBoostSelected()
        {
            vbAudioController.PlaySound("Click", false);
            // The button is disabled before the dispatch so the purchase flow cannot be started
            // twice; the mediator re-enables it on every exit path.
            SetButtonInteractable(false);
            onSingleDaubBoostSelected.Dispatch();
        }

        internal void ShowFTUEButtons(bool show)
        {
            purchaseButtonFTUE.SetActive(show);
            // The FTUE button replaces both buy buttons. Otherwise exactly one buy button shows,
            // chosen by IsCreditsEnabled, and either one is skipped when unassigned.
            if (purchaseButtonBuy) purchaseButtonBuy.SetActive(!show && !IsCreditsEnabled);
            if (purchaseButtonBuyCredit) purchaseButtonBuyCredit.SetActive(!show && IsCreditsEnabled);
        }

        internal void ShowWithFTUE()
        {
            ShowFTUEButtons(true);
            Show();
        }

        internal void Show()
        {
            // Does nothing when the boosts model reports no single daub available.
            if (boostsModel.isSingleDaubAvailable())
            {
                SetIdleAnimation();
                _skeletonAnimation.Reset();
                singleDaubPanel.SetActive(true);
                SetButtonInteractable(true);
                _panelAnim.Play("PopIn");
            }
        }

        internal void Hide()
        {
            SetButtonInteractable(false);
            
            // Unity cannot start a coroutine on an inactive object, so the animated hide runs only
            // while this object is active.
            if (gameObject.activeSelf)
                StartCoroutine(HideWithAnim());
        }

        internal IEnumerator HideWithAnim()
        {
            if (singleDaubPanel.activeSelf)
            {
                _panelAnim.Play("PopOut");

                // Polls each frame until PopOut stops, and only then deactivates the panel.
                while (_panelAnim.IsPlaying("PopOut"))
                {
                    yield return 0;
                }

                singleDaubPanel.SetActive(false);
            }
        }

        internal void SetButtonInteractable(bool value)
        {
            purchaseButton.interactable = value;
        }

        internal void ToggleButtonInteractable()
        {
            purchaseButton.interactable = !purchaseButton.interactable;
        }

        /// <summary>
        /// Timing example: with a 5-second Main animation and the default delay of 3.5, the burst
        /// spawns at 1.5 s. The callback runs at 5 s, after min(3.5, 5) more seconds.
        /// </summary>
        internal IEnumerator Play(OnAnimationComplete callBack = null)
        {
            _animationCompleteCallback = callBack;
            SetMainAnimation();

            int soundNumber = boostsModel.numberOfSingleDaubsPurchased;
            vbAudioController.PlaySound($"SFX_WildBall{soundNumber}", false);
            
            yield return new WaitForSeconds(_currentAnimDuration - particleBurstDelay);

            if (particleBurstPrefab != null)
            {
                var particleBurst = (GameObject)Instantiate(particleBurstPrefab);
                // The burst is re-parented onto particleBurstMarker, and its scale and position
                // are then reset so it sits exactly on the marker.
                particleBurst.GetComponent<RectTransform>().SetParent(transform.parent);
                particleBurst.transform.SetParent(particleBurstMarker);
                particleBurst.transform.localScale = Vector3.one;
                particleBurst.transform.localPosition = Vector3.zero;
            }

            yield return new WaitForSeconds(Mathf.Min(particleBurstDelay, _currentAnimDuration));

            if (_animationCompleteCallback != null)
            {
                _animationCompleteCallback();
                _animationCompleteCallback = null;
            }

            // Checked after the callback: idle resumes while daubs remain, otherwise the panel
            // hides.
            if (boostsModel.isSingleDaubAvailable())
            {
                ShowFTUEButtons(false);
                SetIdleAnimation();
            }
            else
                Hide();
        }

        internal void SetIdleAnimation()
        {
            // Idle uses the purchased count plus one and Main uses the count itself. Before any
            // purchase Idle1 shows; after the first purchase (count 1), Main1 plays and Idle2
            // follows.
            var currentAnimationIdleNumber = boostsModel.numberOfSingleDaubsPurchased + 1;
            var idleAnimation = _skeletonAnimation.skeleton.Data.FindAnimation("Idle"+currentAnimationIdleNumber);
            _skeletonAnimation.loop = true;
            _skeletonAnimation.AnimationName = idleAnimation.Name;
        }

        internal void SetMainAnimation()
        {
            var currentAnimationMainNumber = boostsModel.numberOfSingleDaubsPurchased;
            var currentAnimation = _skeletonAnimation.skeleton.Data.FindAnimation("Main"+currentAnimationMainNumber);
            // The duration is stored for Play, which uses it to time the burst and the callback.
            _currentAnimDuration = currentAnimation.Duration;
            _skeletonAnimation.loop = false;
            _skeletonAnimation.AnimationName = currentAnimation.Name;
        }
        
        public override void PlayGameOverAnim(GameOverDataVO vo)
        {
            base.PlayGameOverAnim(vo);
        }
    }
}
