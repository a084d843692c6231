/*
 * View for the end-of-round results dialog. InitView records the starting position and hides the
 * share toggle on any platform other than WebGL. OnLoad reads the dialog data from the base vo and
 * fills the header (when ChangeHeader is set), the info text and a random tip. It shows the share
 * toggle only on WebGL with a positive coin balance. For winners it hides the continue button,
 * which the mediator shows again after the coin animation. Cleanup destroys the text, panel and
 * button components, and logs any error before the base cleanup runs.
 */
using com.norvedor.videobingo.zenject;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace com.norvedor.videobingo
{
    public class PlayAgainDialogView : DialogSceneView
    {

        public Text _TxtHeader;
        public Text _TxtCoins;
        public Text _TxtTips;
        /// <summary>
        /// When false, the header keeps the text it already has in the scene.
        /// </summary>
        public bool ChangeHeader;

        public bool isMetaGameActive { get; set; }
        public BoostsPanelView boostsView;
        public CreditsView creditsView;
        public PayoutsPanelView payoutsView;
        public FreeRoundEndFTUEView freeRoundCompleteView;

        public Button continueBtn;
        public Vector3 resetPosition;
        public GameObject coinObj;
        public RectTransform coinAnimStartMarker;
        /// <summary>
        /// Assigned in OnLoad. ShowContinueButton reads it, so that method must not run before
        /// OnLoad.
        /// </summary>
        public PlayAgainDialogVO dialogVO;
        public Toggle BtnShare;
        public override void Cleanup()
        {
            try
            {
                Destroy(_TxtHeader);
                Destroy(_TxtCoins);
                Destroy(_TxtTips);
                Destroy(boostsView);
                Destroy(creditsView);
                Destroy(continueBtn);

                Destroy(payoutsView);
                Destroy(freeRoundCompleteView);
                boostsView = null;
                creditsView = null;
                coinObj = null;

                payoutsView = null;
                freeRoundCompleteView = null;
            }

            catch (System.Exception e) { VBLog.LogHandledException(new LogException("[PlayAgainDialogView]: Cleanup: Error", e)); }
            finally
            {
                base.Cleanup();
            }
        }

        public override bool InitView()
        {
            base.InitView();

            // Records the position the view has at init time.
            resetPosition = transform.position;

            // Outside WebGL the toggle is hidden here. OnLoad decides its visibility again on each
            // load.
            if (ConfigModel.DeviceType != ConfigModel.ENUM_DEVICE_TYPE.WEBGL)
            {
                BtnShare.gameObject.SetActive(false);
            }

            return true;
        }

        public List<String> _BasicTips = new List<String>() {                                          
                                                                    "Five daubs in any direction earns a BINGO!",
                                                                    "More cards gives you more chances to win!",
                                                                    "Caller Speed can slow down or speed up your game!",
                                                                    "Double or Triple Bingo cards earn WAY more tokens!",  
                                                                    "Win up to 12 BINGOs per card!",
                                                                    "You can buy Extra Balls up to 3 times!",
                                                                    "Buying Extra Balls leads to more daubs and more BINGOs!",  
                                                                    "Wild Balls let you daub ANY spot!"                         };
        

        /// <summary>
        /// Themed tips that are picked only when the metagame is active.
        /// </summary>
        public List<String> _TLCTips = new List<String>() {                                             
                                                                    "Collect Pumpkins to squash Zombies!",
                                                                    "Earn a squash streak and for a huge Token reward!",
                                                                    "You can keep squashing Zombies after you’ve filled the ‘Zombies Squashed’ Meter!",
                                                                    "The Combustible Zombie will daub two spots on EVERY card!",
                                                                    "The Lollipop guarantees a daub!",  
                                                                    "Different types of Zombies will move and act differently.",
                                                                    "Each kind of Zombie gives out different Token rewards."                            };

        public override void OnLoad()
        {
            base.OnLoad();

            // The cast throws if the base vo is not a PlayAgainDialogVO.
            dialogVO = (PlayAgainDialogVO)vo;

            if (ChangeHeader)
            {
                _TxtHeader.text = dialogVO.Header;
            }

            _TxtCoins.text = dialogVO.Info;
            
            _TxtTips.text = SetRandomTipText();

            // Sharing is offered only on WebGL, and only when the round paid a positive coin
            // balance.
            var isSharable = ConfigModel.DeviceType == ConfigModel.ENUM_DEVICE_TYPE.WEBGL &&
                dialogVO.CoinBalance > 0;
            BtnShare.gameObject.SetActive(isSharable);

            // For a winner, the button stays hidden until the mediator's coin animation finishes.
            // For a non-winner, this call changes nothing.
            ShowContinueButton(false);
           
        }

        public void ShowContinueButton(bool show)
        {
            // A non-winner's button keeps whatever active state it already had.
            if (dialogVO.IsWinner && continueBtn != null)
            {
                continueBtn.gameObject.SetActive(show);
            }
        }
        private String SetRandomTipText()
        {
            if(isMetaGameActive)
            {
                // The integer overload of Range excludes its maximum, so val is -1 or 0, and each
                // list is chosen about half the time.
                var val = UnityEngine.Random.Range(-1,1);
                if(val>=0)
                {
                    // The exclusive maximum keeps the index valid. With 7 themed tips, it ranges
                    // from 0 to 6. An empty list would throw.
                    return _TLCTips[UnityEngine.Random.Range(0, _TLCTips.Count)];
                }
                return _BasicTips[UnityEngine.Random.Range(0, _BasicTips.Count)];
            }
            
            return _BasicTips[UnityEngine.Random.Range(0, _BasicTips.Count)];
        }
    }
}
