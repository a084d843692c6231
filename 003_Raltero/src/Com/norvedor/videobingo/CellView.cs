/*
 * Displays one bingo cell: its number text, a daub image that also carries temporary wild-ball
 * highlights, a collectible image, an anticipation glow loaded through the AnimationManager, and a
 * short shake for invalid daubs. The daubType field remembers which sprite the daub image last
 * showed, so removing a highlight hides the image only if that highlight is still shown. Cells
 * compare by id, which lets CellsView sort them so that list position equals cell id. InitView
 * must run before the data and daub methods, since it finds the text component and creates the
 * BingoNumber they use.
 */
using System;
using static TouchKit;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class CellView : ButtonMonoBehaviour, ICustomGridElement, IComparable<CellView>
    {
        [SerializeField]
        private int _cellId;
        /// <summary>
        /// Head of the shake sequence; it is non-null while a shake runs, which blocks a new shake.
        /// </summary>
        private LTDescr tween;

        public int gridX { get; set; }
        public int gridY { get; set; }

        public Image daubImage;

        public Image collectibleImage;

        public BingoNumber bingoNumber { get; set; }

        public bool isCollectible { get; set; }

        [HideInInspector]
        public VBAudioController vbAudioController;

        private Text _textRenderer;
        public Text textRenderer
        {
            get
            {
                return _textRenderer;
            }
            set
            {
                _textRenderer = value;
            }
        }


        private GameObject anticipationAnimObj;

        /// <summary>
        /// Sprite type last put on the daub image, whether by a highlight or by a daub.
        /// </summary>
        private ENUM_DAUB_SPRITE_TYPE daubType;

        public int id
        {
            get
            {
                return _cellId;
            }
            set
            {
                _cellId = value;
            }
        }

        public GameModel gameModel { get; set; }

        public int CompareTo(CellView another)
        {
            return this.id.CompareTo(another.id);
        }

        public override bool InitView()
        {
            base.InitView();
            _textRenderer = GetComponentInChildren<Text>();
            bingoNumber = new BingoNumber();
            // Hides the daub and collectible images and drops any glow before first use.
            ResetView(null);
            return true;
        }

        public override void Cleanup()
        {
            try
            {
                Destroy(daubImage);
                Destroy(collectibleImage);
                RemoveTween();

                if (anticipationAnimObj != null) Destroy(anticipationAnimObj);
                anticipationAnimObj = null;

                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[CellView]: Cleanup: Error", e));
            }
        }

        public override void ResetView(ResetViewVO vo)
        {
            base.ResetView(vo);
            daubImage.enabled = false;
            collectibleImage.enabled = false;
            RemoveHighlight();
        }

        public void UpdateView()
        {
            _textRenderer.text = bingoNumber.number.ToString();
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
        }

        /// <summary>
        /// Loads the glow once; calls made while it exists do nothing.
        /// </summary>
        public void OnHighlight()
        {
            if (anticipationAnimObj == null)
            {
                AnimationManager animationManager = ReferenceCache.instance.gameObjectRefs.GetAnimationManager();
                anticipationAnimObj = animationManager.LoadAnimation("BingoAnticipatoryGlow", transform, null, 1f, 2f);
            }
        }

        public void RemoveHighlight()
        {
            ReferenceCache.instance.gameObjectRefs.GetAnimationManager().RemoveAnimation(anticipationAnimObj);
            anticipationAnimObj = null;
        }

        public void ResetHighlight()
        {
            if (anticipationAnimObj != null)
            {
                anticipationAnimObj.SetActive(false);
                anticipationAnimObj.SetActive(true); //needed to reset the animation and make it play from first frame.
            }
        }

        public void ToggleNumberUnavailableHighlight(bool toggle)
        {
            if (toggle)
            {
                daubImage.enabled = toggle;
                daubType = ENUM_DAUB_SPRITE_TYPE.WILD_UNAVAILABLE;
                Sprite highlightSprite = ReferenceCache.instance.assetRefs.GetDaubImageByName(ENUM_DAUB_SPRITE_TYPE.WILD_UNAVAILABLE);
                if (highlightSprite != null)
                {
                    daubImage.sprite = highlightSprite;
                }
            }
            else
            {
                // Hides the image only if it still shows this highlight, so a cell daubed
                // afterwards keeps its daub.
                if (daubType == ENUM_DAUB_SPRITE_TYPE.WILD_UNAVAILABLE)
                {
                    daubImage.enabled = toggle;
                }
            }
        }

        public void ToggleWildBallSelectionHighlight(bool toggle)
        {
            if (toggle)
            {
                daubImage.enabled = toggle;
                daubType = ENUM_DAUB_SPRITE_TYPE.WILD_SELECTION;
                Sprite highlightSprite = ReferenceCache.instance.assetRefs.GetDaubImageByName(ENUM_DAUB_SPRITE_TYPE.WILD_SELECTION);
                if (highlightSprite != null)
                {
                    daubImage.sprite = highlightSprite;
                }
            }
            else
            {
                // Same rule as the unavailable highlight: a later daub changes daubType, so the
                // daub survives this call.
                if (daubType == ENUM_DAUB_SPRITE_TYPE.WILD_SELECTION)
                {
                    daubImage.enabled = toggle;
                }
            }
        }

        public void OnDaubCollectible()
        {
            collectibleImage.enabled = false;
        }

        /// <summary>
        /// Shows the daub sprite and plays the daub animation on the cell; for prize balls it also
        /// plays a sound and floats a "+award" text.
        /// </summary>
        public void OnDaub(CallerBall callerBall, ENUM_DAUB_TYPE daubType)
        {
            UpdateDaubbedView(daubType);
            AnimationManager animationManager = ReferenceCache.instance.gameObjectRefs.GetAnimationManager();
            animationManager.LoadAnimation("DaubAnimationOnCard", transform, null, 1f, 1f);
            if (callerBall.ballType == "prize")
            {
                vbAudioController.PlaySound("TokenCollectionSmall", false);
                CoinAnimator.ShowCoinFloatEffect(transform, "+" + callerBall.award, null, 4f);
            }
        }

        public void OnInvalidDaub()
        {
            // Shakes the cell to +10 degrees in 0.025 s, to -10 in 0.05 s and back to 0 in 0.025
            // s, 0.1 s in all. Taps during a shake are ignored until the last step clears tween.
            if(tween == null) {
				tween = LeanTween.rotateZ (this.gameObject, 10, 0.025f)
					.setOnComplete (() => 
						{
							LeanTween.rotateZ(this.gameObject, -10, 0.05f)
							.setOnComplete (() => 
									{
										LeanTween.rotateZ(this.gameObject, 0, 0.025f)
										.setOnComplete(()=>
										{
											tween=null;
										});		
									});
						});
			}
		}

        private void RemoveTween()
        {
            // Cancels every tween on this GameObject, not only the shake, when a shake is pending.
            if (tween != null && tween.id > -1)
            {
                LeanTween.cancel(gameObject);
                tween = null;
            }
        }

        public void UpdateDaubbedView(ENUM_DAUB_TYPE daubType)
        {
            // These six types show the daub image, with the type cast by numeric value into the
            // sprite enum; any other type hides the image.
            if (daubType == ENUM_DAUB_TYPE.NORMAL || daubType == ENUM_DAUB_TYPE.PRIZE
                || daubType == ENUM_DAUB_TYPE.BONUS || daubType == ENUM_DAUB_TYPE.SINGLEDAUB_BOOST
                || daubType == ENUM_DAUB_TYPE.WILD || daubType == ENUM_DAUB_TYPE.EXTRADAUBS_BOOST)
            {
                daubImage.enabled = true;
                this.daubType = (ENUM_DAUB_SPRITE_TYPE)daubType;
                SetDaubImage(daubType);
            }
            else
            {
                daubImage.enabled = false;
            }
        }

        /// <summary>
        /// Stores the number with its bingo letter and refreshes the text.
        /// </summary>
        public void UpdateData(int number)
        {
            bingoNumber.number = number;
            bingoNumber.letter = Utility.NumberToBingoLetter(number);
            UpdateView();
        }

        public void UpdateCollectibleData(int id, AssetManager assetManager, CollectionsModel collectionsModel, ProgressionModel progressionModel, bool showCollectibleAnim)
        {
            // Any positive id marks the cell collectible and shows the collectible image; zero or
            // a negative id hides it. The daub image is hidden either way.
            isCollectible = id > 0 ? true : false;
            daubImage.enabled = false;
            collectibleImage.enabled = isCollectible;
            // The sprite depends on the active progression mode; with neither the meta game nor
            // the puzzle active, the previous sprite is kept.
            if (id > 0)
            {
                if (progressionModel.isMetaGameActive)
                {
                    if(!showCollectibleAnim)
                        collectibleImage.sprite = ReferenceCache.instance.assetRefs.GetTLCCollectible();
                    else
                        collectibleImage.sprite = ReferenceCache.instance.assetRefs.GetSpecialCell();
                }
                else if (progressionModel.isPuzzleActive)
                {
                    collectibleImage.sprite = ReferenceCache.instance.assetRefs.GetJigsawPuzzleCollectible();
                }
            }

            UpdateView();
        }

        /// <summary>
        /// PathFinder games use one sprite for every daub type; other games map the daub type to
        /// the sprite type by value.
        /// </summary>
        private void SetDaubImage(ENUM_DAUB_TYPE daubType)
        {
            ENUM_DAUB_SPRITE_TYPE spriteDaubType;
            if (gameModel.mainGameType == E_MAIN_GAME_TYPE.PathFinder)
            {
                spriteDaubType = ENUM_DAUB_SPRITE_TYPE.PATHFINDER;
            }
            else
            {
                spriteDaubType = (ENUM_DAUB_SPRITE_TYPE)daubType;
            }
            daubImage.sprite = ReferenceCache.instance.assetRefs.GetDaubImageByName(spriteDaubType);
        }
    }
}
