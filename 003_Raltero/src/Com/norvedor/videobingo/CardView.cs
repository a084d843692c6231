/*
 * Presents one bingo card: it turns clicks on its cells into daub requests, relays per-cell
 * updates and highlights to the CellsView found under it, and plays its deal-and-flip animation.
 * InitView must run first. It records the card's resting position, finds and initialises the
 * cells, and allocates the 5x5 map that RefreshPathFinderComponents fills from CardsModel daub
 * state. Most public methods take a cell index and call the matching CellView through the
 * CellsView indexer. Play stores one completion callback, which the flip sequence fires once at
 * its end. Cards whose id is not below gameModel.cardsSelected ignore clicks and skip the
 * path-finder refresh on reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class CardView : ButtonMonoBehaviour, ICustomGridElement
    {
        public delegate void OnAnimationComplete();

        /// <summary>
        /// Callback for the current Play call; each Play overwrites it and it is cleared after it
        /// fires, so it runs at most once per call.
        /// </summary>
        private OnAnimationComplete _animCompleteCallback;

        public const string StartAnim = "CardGameStartAnim";
        public const string EndAnim = "CardGameEndAnim";

        [SerializeField]
        private int _cardId;

        private CellsView _cellsView;

        public GameObject back;
        public GameObject front;

        public Text missedDaubCount;

        public GameModel gameModel;

        /// <summary>
        /// Local position captured in InitView; CardsView deals the card back to this point at game
        /// start.
        /// </summary>
        public Vector3 _cardPosition;

        public GameObject missedDaubPanel;

        [HideInInspector]
        public OnDaub onDaubSignal;

        public float flipTime = 0.5f;

        public float Collectible_speed = 1f;

        public List<GameObject> _highlights;

        /// <summary>
        /// Row-major 5x5 grid of daub flags, 1 for daubed and 0 for not, allocated in InitView and
        /// rebuilt for the path finder.
        /// </summary>
        public int[,] map;
        public GraphPathFinder graphPathFinder;
        public List<Transform> refPositions;

        [HideInInspector]
        public VBAudioController vbAudioController;

        public int gridX { get; set; }
        public int gridY { get; set; }

        public int id
        {
            get
            {
                return _cardId;
            }
            set
            {
                _cardId = value;
            }
        }

        public CellsView cellsView
        {
            get
            {
                return _cellsView;
            }
        }

        public CardsModel cardsModel { get; set; }
        public CallerModel callerModel { get; set; }

        public bool purchaseInProgress { get; set; }

        public override void Cleanup()
        {
            Destroy(back);
            Destroy(front);
            Destroy(missedDaubCount);
            Destroy(missedDaubPanel);
            foreach (GameObject highlight in _highlights)
            {
                Destroy(highlight);
            }
            base.Cleanup();
        }

        public override bool InitView()
        {
            base.InitView();
            // Recorded here as the deal target that CardsView.PlayGameStartAnim moves the card to.
            _cardPosition = GetComponent<RectTransform>().localPosition;
            _cellsView = Utility.GetComponentInChildren<CellsView>(this.gameObject, true);
            _cellsView.Init();
            // Allocated here, so RefreshPathFinderComponents and ResetView must not run before
            // InitView.
            map = new int[5, 5];
            DisableAllHighlights();
            return true;
        }

        public void AddPathFinderComponents()
        {
            RefreshPathFinderComponents();
        }

        /// <summary>
        /// Rebuilds the daub map from CardsModel and hands it to the shared GraphPathFinder, with
        /// the cells in id order as reference positions. The cell index is row-major: i=1, j=3
        /// gives 1*5+3 = 8.
        /// </summary>
        private void RefreshPathFinderComponents()
        {
            graphPathFinder = GraphPathFinder.GetInstance();
            for (int i = 0; i < map.GetLength(0); i++)
            {
                for (int j = 0; j < map.GetLength(1); j++)
                {
                    int cardNumberIndex = i * 5 + j;
                    bool isDaubed = cardsModel.IsCellDaubed(_cardId, cardNumberIndex);
                    map[i, j] = isDaubed ? 1 : 0;
                }
            }

            // The centre cell (index 12) is counted as daubed whatever the model says.
            map[2, 2] = 1;
            List<ICustomGridElement> refPositions = new List<ICustomGridElement>();
            foreach (CellView cell in _cellsView.Cells)
            {
                refPositions.Add(cell);
            }
            graphPathFinder.Init(map, refPositions);
        }

        private void EnableAllHighlights()
        {
            foreach (GameObject go in _highlights)
            {
                go.SetActive(true);
            }
        }

        private void DisableAllHighlights()
        {
            foreach (GameObject go in _highlights)
            {
                go.SetActive(false);
            }
        }

        /// <summary>
        /// Activates every highlight whose GameObject name matches and leaves the others as they
        /// are; if no name matches, nothing changes.
        /// </summary>
        public void EnableHighlightByName(string name)
        {
            foreach (GameObject go in _highlights)
            {
                if (go.name == name)
                {
                    go.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Clicks are dropped when any dependency is missing, when the card is not among the
        /// selected cards, or while a purchase is running.
        /// </summary>
        public override void OnPointerClick(PointerEventData pointerEventData)
        {
            base.OnPointerClick(pointerEventData);
            if ((object)pointerEventData == null || callerModel == null || cardsModel == null || onDaubSignal == null)	return;
            if (_cardId >= gameModel.cardsSelected) return;
            if (purchaseInProgress) return;
            // The pressed object's grid id serves as the index into this card's number list.
            int cellIndex = pointerEventData.pointerPress.GetComponent<ICustomGridElement>().id;
            // Indices outside 0..Count-1 are ignored, so with 25 numbers only 0 to 24 pass.
            if (cellIndex < 0 || cellIndex > cardsModel.GetCellsDataForCard(id).Count-1)
            {
                return;
            }
            // Looks up the called ball for the number on that cell; if no ball is found, or its
            // type is neither prize nor bonus, the daub type stays NORMAL.
            CallerBall ball = callerModel.GetBallByNumber(cardsModel.GetCellsDataForCard(id)[cellIndex]);
            ENUM_DAUB_TYPE daubType = ENUM_DAUB_TYPE.NORMAL;
            if (ball != null)
            {
                if (ball.ballType == "prize")
                {
                    daubType = ENUM_DAUB_TYPE.PRIZE;
                }
                else if (ball.ballType == "bonus")
                {
                    daubType = ENUM_DAUB_TYPE.BONUS;
                }
            }
            onDaubSignal.Dispatch(new DaubVO(id, cellIndex, daubType));
        }

        public void OnCollectibleDaub(int cellId, int collectibleId)
        {
            _cellsView[cellId].isCollectible = false;
        }

        public void UpdateData(List<int> cellData)
        {
            int countNum = cellData.Count;
            for (int i = 0; i < countNum; i++)
            {
                _cellsView[i].UpdateData(cellData[i]);
            }
        }

        public void UpdateCollectibleData(List<int> collectibleData, AssetManager assetManager, CollectionsModel collectionsModel, ProgressionModel progressionModel, bool showCollectibleAnim)
        {
            int countNum = collectibleData.Count;
            for (int i = 0; i < countNum; i++)
            {
                _cellsView[i].UpdateCollectibleData(collectibleData[i], assetManager, collectionsModel, progressionModel, showCollectibleAnim);
            }
        }

        public void OnBingoAnticipation(int cellIndex)
        {
            _cellsView[cellIndex].OnHighlight();
        }

        public void OnRemoveBingoAnticipation(int cellIndex)
        {
            _cellsView[cellIndex].RemoveHighlight();
        }

        public void ResetAnticipatoryGlow(int cellIndex)
        {
            _cellsView[cellIndex].ResetHighlight();
        }

        /// <summary>
        /// Only cells whose stored number is positive get the unavailable highlight; the others are
        /// left untouched.
        /// </summary>
        public void OnNumberUnavailable(int cellIndex)
        {
            if (cardsModel.GetCellsDataForCard(_cardId)[cellIndex] > 0)
            {
                _cellsView[cellIndex].ToggleNumberUnavailableHighlight(true);
            }
        }

        public void OnRemoveNumberUnavailable(int cellIndex)
        {
            _cellsView[cellIndex].ToggleNumberUnavailableHighlight(false);
        }

        public void OnWildBallSelection(int cellIndex)
        {
            _cellsView[cellIndex].ToggleWildBallSelectionHighlight(true);
        }

        public void OnRemoveWildBallSelection(int cellIndex)
        {
            _cellsView[cellIndex].ToggleWildBallSelectionHighlight(false);
        }

        public void onDaub(int cellIndex, CallerBall callerBall, ENUM_DAUB_TYPE daubType)
        {
            _cellsView[cellIndex].OnDaub(callerBall, daubType);
        }

        public void OnInvalidDaub(int cellindex)
        {
            _cellsView[cellindex].OnInvalidDaub();
        }

        public void RestoreDaubbedCell(int cellIndex, ENUM_DAUB_TYPE daubType)
        {
            _cellsView[cellIndex].UpdateDaubbedView(daubType);
        }

        public void RestoreDaubbedCollectibleCell(int cellIndex)
        {
            _cellsView[cellIndex].OnDaubCollectible();
        }

        /// <summary>
        /// Indexes the collectible nodes, which exist only after the CellsView path-finder setup,
        /// not the number cells.
        /// </summary>
        public void RestoreDaubbedPathFinderCollectibleCell(int cellIndex)
        {
            _cellsView.CollectibleCells[cellIndex].collectibleImage.gameObject.SetActive(false);
        }

        /// <summary>
        /// Tweens the card linearly to toPosition after delay, then runs the flip. The deal sound
        /// plays only when duration is positive, so zero-duration moves are silent.
        /// </summary>
        public void Play(float delay, Vector3 toPosition, float duration, string animName, OnAnimationComplete callBack = null, bool isActive = true)
        {
            _animCompleteCallback = callBack;
            LeanTween.moveLocal(this.gameObject, toPosition, duration)
            .setDelay(delay)
            .setOnComplete(() =>
            {
                PlayFlipAnim(isActive, duration);
            }
             )
            .setEase(LeanTweenType.linear);

            if (duration > 0)
            {
                vbAudioController.PlaySound("CardDeal", false);
            }
        }

        /// <summary>
        /// Returns the card to its unflipped, unhighlighted state with the missed-daub panel
        /// hidden, then resets the cells; the daub map is rebuilt only for selected cards.
        /// </summary>
        public override void ResetView(ResetViewVO vo)
        {
            base.ResetView(vo);
            UpdateMissedDaubCount(0);
            ToggleMissedDaubPanel(false);
            DisableAllHighlights();
            back.transform.rotation = Quaternion.identity;
            front.transform.rotation = Quaternion.identity;
            _cellsView.ResetView(vo);
            if (id < gameModel.cardsSelected)
            {
                RefreshPathFinderComponents();
            }
        }

        public void ResetPosition(Vector3 position)
        {
            this.gameObject.transform.localPosition = position;
        }

        /// <summary>
        /// When active, the front is turned edge-on at 90 degrees and the back rotates to 90 over
        /// half the duration. OnFlipBackComplete then turns the front to 0 over the other half, so
        /// a duration of 0.5 gives two 0.25 s steps. When inactive, there is no flip and the
        /// callback fires at once.
        /// </summary>
        private void PlayFlipAnim(bool isActive, float duration)
        {
            if (isActive)
            {
                front.transform.rotation = Quaternion.Euler(new Vector3(0, 90f, 0));
                LeanTween.rotateY(back, 90, duration / 2f)
                    .setEase(LeanTweenType.linear)
                    .setOnComplete(() =>
                        OnFlipBackComplete(duration));
            }
            else
            {
                OnFlipFrontComplete();
            }
        }

        private void OnFlipBackComplete(float duration)
        {
            LeanTween.rotateY(front, 0, duration / 2f)
            .setEase(LeanTweenType.linear)
            .onComplete = this.OnFlipFrontComplete;

            vbAudioController.PlaySound("CardFlip", false);
        }

        private void OnFlipFrontLegacyComplete(ILegacyAnimVO vo)
        {
            OnFlipFrontComplete();
        }

        private void OnFlipFrontComplete()
        {
            if (_animCompleteCallback != null)
            {
                _animCompleteCallback.Invoke();
                // Cleared after invoking so a later flip end does not call the same callback
                // again.
                _animCompleteCallback = null;
            }
        }

        public void ToggleMissedDaubPanel(bool val)
        {
            missedDaubPanel.SetActive(val);
        }

        /// <summary>
        /// A count of zero hides the panel; any positive count shows the panel with that number.
        /// </summary>
        public void UpdateMissedDaubCount(int count)
        {
            ToggleMissedDaubPanel(count > 0);
            missedDaubCount.text = count.ToString();
        }
    }
}
