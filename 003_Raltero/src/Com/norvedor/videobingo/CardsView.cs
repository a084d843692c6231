/*
 * Owns the CardViews under it and coordinates their group animations. InitView orders the cards so
 * that index i holds the card with id i. The start animation deals every card to its recorded
 * position and dispatches cardsReady after four completions and a wait. The game-over animation
 * sends the cards to the reset anchor one after another. It also flies a temporary collectible
 * image from a daubed cell to a destination transform and dispatches UpdateCollectible when the
 * image lands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.norvedor.videobingo.zenject;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class CardsView : VBSceneView
    {
        public Signal cardsReady = new Signal();

        private List<CardView> _cards;
        
        public RectTransform _resetPosition;
        public RectTransform collectibleDestinationTransform;

        [HideInInspector]
        public VBAudioController vbAudioController;

        /// <summary>
        /// Counts down card completions during the start animation; it is set to 4, so the fourth
        /// OnCardReady triggers cardsReady.
        /// </summary>
        private int _animCounter;

        public bool showCollectibleAnim;

        /// <summary>
        /// Peak and settle scales for the collectible pop-in, swapped by OnSwitchView.
        /// </summary>
        private float fromCollectibleScaleValue = 0.45f;
        private float toCollectibleScaleValue = 0.7f;
        public Signal UpdateCollectible = new Signal();

        /// <summary>
        /// Wait before cardsReady is dispatched: 2 s for a new game, 0 otherwise.
        /// </summary>
        private float cardFlipWaitTime;

        public override bool InitView()
        {
            base.InitView();
            _cards = new List<CardView>();
            ViewSwitcher viewswitcher = GetComponent<ViewSwitcher>();
            if (viewswitcher)
            {
				viewswitcher.Init ();
            }
            CardView[] cardsFromGO = GetComponentsInChildren<CardView>();
            for (var i = 0; i < cardsFromGO.Length; i++)
            {
                // Slot i receives the child whose id is i, so the indexer maps card id to card; if
                // no child has that id, the slot holds null.
                _cards.Add(Array.Find(cardsFromGO, (CardView p) => p.id == i));
            }
            foreach (CardView card in cardsFromGO)
            {
                card.Init();
            }
            return true;
        }

        public override void Cleanup()
        {
            try
            {
                // Any exception is logged instead of propagated; because base.Cleanup sits in the
                // same try, it does not run after an earlier failure.
                foreach (CardView cardView in _cards)
                {
                    Destroy(cardView);
                }
                _cards.Clear();
                _cards = null;
                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[CardsView]: Cleanup: Error", e));
            }
        }

        public CardView this[int index]
        {
            get { return _cards[index]; }
        }

        public override void ResetViewPosition(ResetViewPositionVO vo)
        {
            base.ResetViewPosition(vo);
            ResetPosition();
        }

        /// <summary>
        /// Converts the reset anchor's world position into this view's local space and moves every
        /// card there.
        /// </summary>
        public void ResetPosition(Vector3 position = new Vector3())
        {
            Vector3 pos = this.transform.InverseTransformPoint(_resetPosition.position);
            foreach (var card in _cards)
            {
                card.ResetPosition(pos);
            }
        }

        /// <summary>
        /// Cards move from last to first, each starting 0.2 s after the previous one: with four
        /// cards, card 3 starts at 0, card 2 at 0.2, card 1 at 0.4 and card 0 at 0.6. Only card 0,
        /// the last to start, carries the completion callback. Each card keeps its own x and takes
        /// the anchor's y and z.
        /// </summary>
        public override void PlayGameOverAnim(GameOverDataVO vo)
        {
            base.PlayGameOverAnim(vo);
            float delay = 0.2f;
            float waitTime = 0;
            Vector3 pos = this.transform.InverseTransformPoint(_resetPosition.position);

            for (int i = _cards.Count - 1; i >= 0; i--)
            {
                var card = _cards[i];
                pos.x = card.transform.localPosition.x;
                if (i == 0)
                {
                    card.Play(waitTime, pos, vo.animDuration, CardView.EndAnim, OnGameOverAnimComplete, i < _cards.Count);
                }
                else
                {
                    card.Play(waitTime, pos, vo.animDuration, CardView.EndAnim, null, i < _cards.Count);
                }
                waitTime += delay;
            }
        }

        /// <summary>
        /// Squares up the front and back rotations of every card after the game-over flips.
        /// </summary>
        private void OnGameOverAnimComplete()
        {
            for (int i = _cards.Count - 1; i >= 0; i--)
            {
                _cards[i].front.transform.rotation = Quaternion.identity;
                _cards[i].back.transform.rotation = Quaternion.identity;
            }
        }

        public override void PlayGameStartAnim(GameStartDataVO vo)
        {
            base.PlayGameStartAnim(vo);
            int cardsSelected = vo.cardsSelected;
            float delay = 0.25f;
            _animCounter = 4;
            cardFlipWaitTime = vo.gameLoadType == GameLoadState.NewGame ? 2 : 0;
            // New games stagger the cards by 0.25 s starting at 0.25, so card 0 starts at 0.25 and
            // card 3 at 1.0. Saved reloads start all cards at once, and other load types play
            // nothing. Only cards below cardsSelected flip face up.
            for (var i = 0; i < _cards.Count; i++)
            {
                var card = _cards[i];
				if (vo.gameLoadType == GameLoadState.NewGame)
				{
					card.Play (i * delay + delay, card._cardPosition, vo.animDuration, CardView.StartAnim, OnCardReady, i < cardsSelected);
				}
                else if (vo.gameLoadType == GameLoadState.GameSavedReload)
                {
                    card.Play(0, card._cardPosition, vo.animDuration, CardView.StartAnim, OnCardReady, i < cardsSelected);
                }
            }
        }

        private void OnCardReady()
        {
            _animCounter--;
            if (_animCounter == 0)
            {
                StartCoroutine(DispatchCardsReady(cardFlipWaitTime));
            }
        }

        private IEnumerator DispatchCardsReady(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            cardsReady.Dispatch();
        }

        /// <summary>
        /// True selects the 0.45 to 0.7 scale pair, false the 0.7 to 1 pair.
        /// </summary>
        public void OnSwitchView(bool state)
        {
            if (state == true)
            {
                fromCollectibleScaleValue = 0.45f;
                toCollectibleScaleValue = 0.7f;
            }
            else
            {
                fromCollectibleScaleValue = 0.7f;
                toCollectibleScaleValue = 1;
            }
        }

        /// <summary>
        /// Hides the collectible on the daubed cell and replaces it with a temporary image at the
        /// same world position. The image is parented to this view at half the cell's scale and
        /// sized to the cell's rect.
        /// </summary>
        public void PlayCollectibleAnim(int cardId, int cellId, int collectibleId, string collectibleAssetName)
        {
            CellView fromCell = this[cardId].cellsView[cellId];
            fromCell.OnDaubCollectible();
            RectTransform fromTransform = fromCell.GetComponent<RectTransform>();

            #region Setup collectible
            GameObject collectible = new GameObject();
            RectTransform collectible_transform = collectible.AddComponent<RectTransform>();
            Image image = collectible.AddComponent<Image>();
            image.sprite = ReferenceCache.instance.assetRefs.GetTLCCollectible();
            image.preserveAspect = true;
            Vector3 imagePos = fromCell.collectibleImage.gameObject.transform.position;
            #endregion

            collectible_transform.SetParent(transform);
            collectible_transform.localScale = fromCell.transform.localScale * 0.5f;
            collectible_transform.position = imagePos;
            collectible_transform.sizeDelta = new Vector2(fromTransform.rect.width, fromTransform.rect.height);

            // Uses the destination's world position directly, so endPos equals the destination.
            Vector3 endPos = collectibleDestinationTransform.transform.position;
            Hashtable args = new Hashtable();
            args["gameObject"] = collectible;
            var speed = 1f;
            // Flight time is 0.2 s per unit of world distance with a 1 s minimum: distance 10
            // gives 2 s, and distance 3 gives 0.6 s, which is raised to 1 s.
            float time = Vector3.Magnitude(collectible.transform.position - collectibleDestinationTransform.transform.position) * 0.2f;
            if (time < speed)
            {
                time = speed;
            }

            // With the animation on, the image pops from 0 to the peak scale and back to the
            // settle scale within 0.5 s. After a 0.7 s delay it flies while growing to 1.4, then
            // snaps to 0.45 after a further 0.2 s and completes. Otherwise it only flies.
            if (showCollectibleAnim)
            {
                collectible.transform.localScale = new Vector3(0, 0, 0);
                LeanTween.scale(collectible, new Vector3(toCollectibleScaleValue, toCollectibleScaleValue, toCollectibleScaleValue), 0.25f)
                    .setOnComplete(() =>
                    {
                        LeanTween.scale(collectible, new Vector3(fromCollectibleScaleValue, fromCollectibleScaleValue, fromCollectibleScaleValue), 0.25f);
                    });

                LeanTween.move(collectible, endPos, time)
                    .setEase(LeanTweenType.easeInSine)
                    .setDelay(.7f);

                LeanTween.scale(collectible, new Vector3(1.4f, 1.4f, 1.4f), time)
                    .setEase(LeanTweenType.easeInSine)
                    .setOnComplete(() =>
                    {
                        LeanTween.scale(collectible, new Vector3(0.45f, 0.45f, 0.45f), 0.05f)
                        .setDelay(0.2f)
                        .setOnComplete(() =>
                        {
                            OnCompleteCollectibleAnim(args);
                        });
                    })
                    .setDelay(.7f);
            }
            else
            {
                LeanTween.move(collectible, endPos, time).setOnComplete(() =>
                {
                    OnCompleteCollectibleAnim(args);
                }).setEase(LeanTweenType.easeInSine);
            }
        }

        /// <summary>
        /// The hashtable carries the temporary image made for this flight; the image is destroyed
        /// after the signal and the sound.
        /// </summary>
        private void OnCompleteCollectibleAnim(Hashtable args)
        {
            UpdateCollectible.Dispatch();
            vbAudioController.PlaySound("SFX_CollectibleDaub_Reached", false);
            GameObject collectible = args["gameObject"] as GameObject;
            collectible.GetComponent<Image>().sprite = null;
            Destroy(collectible);
        }
    }
   
}
