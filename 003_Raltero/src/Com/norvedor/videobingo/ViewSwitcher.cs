/*
 * Switches the card area between a grid layout and a stacked layout by copying cached anchor,
 * pivot, scale and size values onto itself and its direct children. In stack mode the player can
 * swipe or press swap to rotate the top cards. InitView must run first, since it creates both
 * signals and records the child list that the layout switches walk. A swap tweens the two topmost
 * children away, then onMoveOut reorders the top four and tweens them into the slots of stack ids
 * 0 to 3, and OnSwapCardsComplete snaps them into place and dispatches. _isSwappingCards makes a
 * caller-board toggle wait for that sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo
{
    public class ViewSwitcher : VBSceneView
    {
        [HideInInspector] public Camera VBCamera;

        public CustomGrid gridView;
        public StackView stackView;
        public ToggleInteraction toggleInteraction { get; set; }
        /// <summary>
        /// Update polls touches only while this is true.
        /// </summary>
        public bool isSwipeEnabled = false;
        /// <summary>
        /// Chooses which cache getVOByName searches: the grid cache when true, the stack cache when
        /// false.
        /// </summary>
        private bool _isActiveViewGrid;
        List<RectTransform> childrenRectTransforms = new List<RectTransform>();
        private RectTransform rectTransform;
        private Vector2 _touchStartPosition;
        private Vector2 _touchEndPosition;
        /// <summary>
        /// Minimum distance in screen pixels between touch start and end for a swipe to count.
        /// </summary>
        public float swipeLength;
        public zenject.Signal onSwipeComplete;
        public zenject.Signal onSwapButtonClicked;

        /// <summary>
        /// Both callbacks are called directly by the swap sequence, so they must be assigned before
        /// a swap begins.
        /// </summary>
        public Action OnSwipeStart;
        public Action OnSwipeEnd;
        public GameModel gameModel;
        private bool _canSwipe;
        public bool CanSwipe
        {
            get { return _canSwipe; }
            set { _canSwipe = value; }
        }
        private bool _isInitialized;
        /// <summary>
        /// True from the start of swapCards until OnSwapCardsComplete; ToggleCardsView waits on it.
        /// </summary>
        private bool _isSwappingCards;

        public override bool InitView()
        {
            onSwipeComplete = new zenject.Signal();
            onSwapButtonClicked = new zenject.Signal();
            _canSwipe = false;
            _isActiveViewGrid = true;
            _isInitialized = true;
            _touchStartPosition = Vector2.zero;
            _touchEndPosition = Vector2.zero;
            isSwipeEnabled = false;
            rectTransform = gameObject.GetComponent<RectTransform>();
            foreach (RectTransform childTransform in rectTransform)
            {
                childrenRectTransforms.Add(childTransform);
            }
            return true;
        }
        /// <summary>
        /// Runs the base setup, which defaults to grid, then stores the given starting layout; no
        /// transforms are applied here.
        /// </summary>
        public void InitView(bool isActiveViewGrid)
        {
            InitView();
            _isActiveViewGrid = isActiveViewGrid;
        }

        public override void Cleanup()
        {
            try
            {
                base.Cleanup();
                VBCamera = null;

                onSwipeComplete = null;
                onSwapButtonClicked = null;

                card1 = null;
                card2 = null;
                card3 = null;
                card4 = null;
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[ViewSwitcher]: Cleanup: Error", e));
            }
        }
        /// <summary>
        /// The parent takes its cached grid transform, then each child takes the grid entry
        /// matching its name; swiping is turned off in grid.
        /// </summary>
        private void switchToGridView()
        {
            _isActiveViewGrid = true;
            isSwipeEnabled = false;
            _canSwipe = false;

            updateTransformFromVO(rectTransform, gridView.parentTransformCache);
            foreach (RectTransform childrenRectTransform in childrenRectTransforms)
            {
                updateTransformFromVO(childrenRectTransform, getVOByName(childrenRectTransform.name));
            }
        }
        private void switchToStackView()
        {
            _canSwipe = true;
            // Swiping in the stack needs at least three selected cards; _canSwipe alone still
            // allows the swap button.
            isSwipeEnabled = gameModel.cardsSelected >= 3;
            _isActiveViewGrid = false;
            // The stack z-order is updated before any transforms are copied.
            stackView.updateZOrder();

            updateTransformFromVO(rectTransform, stackView.parentTransformCache);
            foreach (RectTransform childrenRectTransform in childrenRectTransforms)
            {
                updateTransformFromVO(childrenRectTransform, getVOByName(childrenRectTransform.name));
            }
        }

        /// <summary>
        /// Linear search by name in the active layout's cache. It returns null when nothing
        /// matches, so every child needs an entry in both caches.
        /// </summary>
        private TransformCache getVOByName(string gameObjectName)
        {
            foreach (TransformCache parentTransformCache in _isActiveViewGrid ? gridView.transformCache : stackView.transformCache)
            {
                if (parentTransformCache.gameObjectName == gameObjectName) return parentTransformCache;
            }
            return null;
        }

        private void updateTransformFromVO(RectTransform rectTransform, TransformCache vo)
        {
            // The cached anchor becomes anchoredPosition; the cached position field is used only
            // by the swap tweens.
            rectTransform.anchoredPosition = new Vector2(vo.anchor.x, vo.anchor.y);
            rectTransform.pivot = new Vector2(vo.pivot.x, vo.pivot.y);
            rectTransform.localScale = vo.scale;
            rectTransform.sizeDelta = new Vector2(vo.width, vo.height);
        }

        /// <summary>
        /// Picks the dominant axis and its sign. Start (100,200) to end (400,250) gives x 300 and y
        /// 50, so the direction is (1,0). Equal spans give (0,0), which makes the cards tween in
        /// place.
        /// </summary>
        private void swipe()
        {
            _canSwipe = false;
            float x = Mathf.Max(_touchEndPosition.x, _touchStartPosition.x) - Mathf.Min(_touchEndPosition.x, _touchStartPosition.x);
            float y = Mathf.Max(_touchEndPosition.y, _touchStartPosition.y) - Mathf.Min(_touchEndPosition.y, _touchStartPosition.y);

            Vector2 direction = new Vector2((x > y) ? 1 : 0, (y > x) ? 1 : 0);
            direction.x *= (_touchStartPosition.x < _touchEndPosition.x) ? 1 : -1;
            direction.y *= (_touchStartPosition.y < _touchEndPosition.y) ? 1 : -1;

            swapCards(direction);
        }
        private void Update()
        {
            try
            {
                if (isSwipeEnabled) CheckSwipe();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[ViewSwitcherMediator]: Update: Error", e));
            }
        }
        public void CheckSwipe()
        {
            if (!_isInitialized && !isSwipeEnabled) return;
            // Touches are read only in the stack layout and only while _canSwipe is set.
            if (!_isActiveViewGrid && _canSwipe)
            {
                foreach (Touch touch in Input.touches)
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        _touchStartPosition = touch.position;
                        // A touch that starts outside this rect resets the start to zero, which
                        // the end check treats as no valid start.
                        if (!RectTransformUtility.RectangleContainsScreenPoint(rectTransform, touch.position, VBCamera)) _touchStartPosition = Vector2.zero;

                    }
                    else if (touch.phase == TouchPhase.Ended)
                    {
                        _touchEndPosition = touch.position;
                        // A swipe needs a valid start, an end different from it, and at least
                        // swipeLength between them.
                        if (_touchEndPosition != _touchStartPosition && _touchStartPosition != Vector2.zero && Vector2.Distance(_touchStartPosition, _touchEndPosition) >= swipeLength)
                        {
                            swipe();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The button path always swaps upward, as the direction (0,1), and dispatches
        /// onSwapButtonClicked before animating.
        /// </summary>
        public void swap()
        {
            if (!_isActiveViewGrid && _canSwipe)
            {
                onSwapButtonClicked.Dispatch();
                swapCards(new Vector2(0, 1));
            }
        }
        /// <summary>
        /// Shared across the three swap stages, so each stage reads what the previous one stored.
        /// </summary>
        private Transform card1, card2, card3, card4;
        private Vector3 moveToPos1, moveToPos2, moveToPos3, moveToPos4;
        /// <summary>
        /// The last two siblings are drawn on top. They are ordered by stack id and pushed one rect
        /// width along x, or along y by the height adjusted by delHeight. For (0,1) y grows by
        /// height plus delHeight; for (0,-1) it shrinks by height minus delHeight. Only the second
        /// tween carries the completion callback; both last 0.35 seconds.
        /// </summary>
        private void swapCards(Vector2 direction)
        {
            _isSwappingCards = true;
            OnSwipeStart();
            int numCells = stackView.numCells;
            card1 = transform.GetChild(numCells - 1);
            card2 = transform.GetChild(numCells - 2);
            swapCards(ref card1, ref card2);

            moveToPos1 = new Vector3(card1.localPosition.x + rectTransform.rect.width * direction.x, card1.localPosition.y + (rectTransform.rect.height + stackView.delHeight * direction.y) * direction.y, 0);
            moveToPos2 = new Vector3(card2.localPosition.x + rectTransform.rect.width * direction.x, card2.localPosition.y + (rectTransform.rect.height + stackView.delHeight * direction.y) * direction.y, 0);

            LeanTween.moveLocal(card1.gameObject, moveToPos1, .35f);
            LeanTween.moveLocal(card2.gameObject, moveToPos2, .35f).onComplete = onMoveOut;
        }
        private void swapCards(ref Transform card1, ref Transform card2)
        {
            // Orders the pair so card1 always holds the lower stack id.
            if (stackView.getIdFromTransform(card1) > stackView.getIdFromTransform(card2))
            {
                Transform transform = card1;
                card1 = card2;
                card2 = transform;
            }
        }
        /// <summary>
        /// Reads the top four siblings again, so the stack must have at least four cells. It pushes
        /// their names into the z-order, then sends the top pair to the cached positions of stack
        /// ids 2 and 3 and the next pair to ids 0 and 1.
        /// </summary>
        private void onMoveOut()
        {
            int numCells = stackView.numCells;
            card1 = transform.GetChild(numCells - 1);
            card2 = transform.GetChild(numCells - 2);
            swapCards(ref card1, ref card2);
            card3 = transform.GetChild(numCells - 3);
            card4 = transform.GetChild(numCells - 4);
            swapCards(ref card3, ref card4);
            stackView.updateZOrderByName(new List<string>() { card1.name, card2.name, card3.name, card4.name });

            moveToPos1 = getVOByName(stackView.getChildById(2).name).position;
            moveToPos2 = getVOByName(stackView.getChildById(3).name).position;

            LeanTween.moveLocal(card1.gameObject, moveToPos1, .35f);
            LeanTween.moveLocal(card2.gameObject, moveToPos2, .35f);

            moveToPos3 = getVOByName(stackView.getChildById(0).name).position;
            moveToPos4 = getVOByName(stackView.getChildById(1).name).position;

            LeanTween.moveLocal(card3.gameObject, moveToPos3, .35f);
            LeanTween.moveLocal(card4.gameObject, moveToPos4, .35f).onComplete = OnSwapCardsComplete;
        }

        /// <summary>
        /// Snaps each card to its tween target so the layout ends exactly on the cached positions
        /// before the signals fire.
        /// </summary>
        private void OnSwapCardsComplete()
        {
            card1.gameObject.transform.localPosition = moveToPos1;
            card2.gameObject.transform.localPosition = moveToPos2;
            card3.gameObject.transform.localPosition = moveToPos3;
            card4.gameObject.transform.localPosition = moveToPos4;
            onSwipeComplete.Dispatch();
            OnSwipeEnd();
            _isSwappingCards = false;
        }

        public void OnCallerBoardToggle(bool state)
        {
            // A coroutine lets the layout change wait for a running swap instead of cutting it
            // off.
            StartCoroutine(ToggleCardsView(state));
        }

        private IEnumerator ToggleCardsView(bool showGrid)
        {
            if (_isSwappingCards)
            {
                yield return new UnityEngine.WaitUntil(() => !_isSwappingCards);
            }
            if (showGrid)
            {
                switchToGridView();
            }
            else
            {
                switchToStackView();
            }
            // Sends true for the layout-change button while the stack layout is active and false
            // in grid.
            toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME_MOBILE_LAYOUT_CHANGE_BTN, !_isActiveViewGrid));
        }

        public void UpdateViewSwitcherButtonState()
        {
            toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME_MOBILE_LAYOUT_CHANGE_BTN, !_isActiveViewGrid));
        }
    }
}
