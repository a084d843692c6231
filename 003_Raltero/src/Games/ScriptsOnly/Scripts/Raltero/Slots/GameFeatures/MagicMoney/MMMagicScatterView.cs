/*
 * Runs the locked-coin respin feature on the reels. From each spin result's "lockedSymbols" list
 * it writes an X symbol into reel strip positions, places pooled coin overlays on locked cells,
 * and keeps prize, jackpot and counter totals. A presenter forwards task calls here, and the view
 * registers itself on that presenter during injection. A round starts when the feature is
 * initialized with respins equal to 3, which snapshots the strips. RunCollectionEffect then flies
 * every coin to the target in order and sums their prizes. CleanUp restores the strips and clears
 * the state for the next round.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DynamicMusic;
using DynamicSound.DynamicClips;
using DynamicSound.Enums;
using Raltero.Modules.Games;
using Raltero.Slots.Audio;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates;
using Raltero.Slots.Player;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles;
using Raltero.Slots.Utils;
using Services.UserProperties;
using Tk2d;
using Tutorial;
using UnityEngine;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public class MMMagicScatterView : MonoBehaviour
    {
        /// <summary>
        /// Orders coins reel by reel, and by row within a reel. Example: coins at (1,2), (0,1) and
        /// (1,0) sort to (0,1), (1,0), (1,2).
        /// </summary>
        public class SortCoin : IComparer<MMMagicSymbolController>
        {
            public int Compare(MMMagicSymbolController x, MMMagicSymbolController y)
            {

                //Sort by x value then by y value
                int result = x._x.CompareTo(y._x);

                if (result == 0)
                {
                    return x._y.CompareTo(y._y);
                }
                return result;
            }
        }

        private ISpinDataProvider _spinDataProvider;
        private IVisibleStoppedTilesModel _visibleTilesModel;
        private MMMagicScatterPresenter _mMMagicScatterPresenter;
        PublishMinigameEndedEvent miniGameEnd;
        PublishMinigameBeginEvent miniGameBegin;
        IBetModel _betModel;
        /// <summary>
        /// Supplies the coin overlays for locked cells. GetPooledObject returns null once every
        /// pooled object is active, so the pool needs one free object per cell locked in a round.
        /// </summary>
        public MMObjectPooler ObjectPooler;
        public GameObject magicScatterPrefab;
        /// <summary>
        /// Indexed by reel x. Each overlay is parented to its reel's entry, so there must be one
        /// entry per reel.
        /// </summary>
        public GameObject[] ParallelReelset;
        /// <summary>
        /// World position that every coin trail flies to during collection.
        /// </summary>
        public Transform targetTransForm;
        public List<GameObject> extraReels;
        MMWinPresentaionView _MMWinPresentaionView;
        MMJackPotController _MMJackPotController;

        /// <summary>
        /// Sum of jackpot amounts for jackpot coins placed this round; only CleanUp resets it.
        /// </summary>
        private long JackPotAccumaltor = 0;
        /// <summary>
        /// Holds the cells newly locked by the latest spin and is rebuilt on each
        /// FillLockedSYmbolInfo call. Cells from earlier spins are filtered out by gridMarking.
        /// </summary>
        private List<LockedSYmbolInfo> _CurrentLockedSymbolList = null;
        /// <summary>
        /// Index of the next coin that ExecuteCollection handles, and the wait before each coin;
        /// RunCollectionEffect sets both.
        /// </summary>
        private int countOfcoin = 0;
        private float timeInterval = 0;
        private long[] prizeArray =
        {
            200000,
            400000,
            300000,
            200000,
            600000,
            100000,
            200000,
            400000,
            300000,
            200000,
            600000,
            100000,
            800000,
            400000,
            200000,
            400000,
            300000
        };
        private string PotentialWinTrigger = "TriggerPotentialWin";

        private string TriggerStop = "TriggerStop";
        /// <summary>
        /// Number of overlays placed this round, shown on the presentation view.
        /// </summary>
        private int collectionCOunter = 0;
        /// <summary>
        /// Running sum of collected coin prizes, read by GetAccumulatedPrize and the top bar
        /// animation; CleanUp resets it.
        /// </summary>
        private long prizeAccumaltor = 0;

        public string audioClipID = "SFX_DollarTravel";
        /// <summary>
        /// Guards the round start, so the snapshot and list reset happen once per round until
        /// CleanUp clears it.
        /// </summary>
        private bool MagicScatterStarted = false;

        [SerializeField] private CoinFormat coinFormat = CoinFormat.B_M_K_C;

        /// <summary>
        /// Holds every overlay placed this round, in placement order until RunCollectionEffect
        /// sorts it. The index passed to SetAndTrigger and returned through TrailComplete points
        /// into this list.
        /// </summary>
        List<MMMagicSymbolController> WinningSymbolList = null;
        /// <summary>
        /// Indexed [row y, reel x] for 3 rows and 5 reels. A 1 marks a cell already locked this
        /// round, so that cell is not placed or counted twice.
        /// </summary>
        private int[,] gridMarking = new int[3, 5];
        private IReelsModel _reelsModel;
        private IAnimationDrivenAudioPlayerController _AduioPlayer;
        private List<LockedSYmbolInfo>[] reelBasedLSArray = new List<LockedSYmbolInfo>[5];  // 5 is reels count
        private List<LockedSYmbolInfo>[] msreelBasedLSArray = new List<LockedSYmbolInfo>[5];  // 5 is reels count
        private bool isReelSetSaved;
        /// <summary>
        /// Per-reel copy of the original strip symbols, upper-cased, whose indexes match strip
        /// positions; ResetReelSet restores from it.
        /// </summary>
        private List<string>[] reelsSetSaved = new List<string>[5];

        [Inject]
        public void Init(IReelsModel reelsModel, ISpinDataProvider spinDataProvider, IVisibleStoppedTilesModel visibleTilesModel, MMMagicScatterPresenter mMMagicScatterPresenter, IAnimationDrivenAudioPlayerController AduioPlayer, PublishMinigameEndedEvent inMiniGameEnd ,  PublishMinigameBeginEvent _miniGameBegin , IBetModel betModel)
        {
            _spinDataProvider = spinDataProvider;
            _visibleTilesModel = visibleTilesModel;
            _mMMagicScatterPresenter = mMMagicScatterPresenter;
            // Without this assignment, every presenter method except Start throws on a null View.
            _mMMagicScatterPresenter.View = this;
            _reelsModel = reelsModel;
            _AduioPlayer = AduioPlayer;
            miniGameEnd = inMiniGameEnd;
            miniGameBegin = _miniGameBegin;
            _betModel = betModel;
        }

        public long GetAccumulatedPrize()
        {
            return prizeAccumaltor;
        }

        void Start()
        {
            // If no such object is in the scene, the lookup returns null, and later calls such as
            // IntializeMagicScatterFeature then throw.
            _MMWinPresentaionView = FindObjectOfType<MMWinPresentaionView>();
            _MMJackPotController = FindObjectOfType<MMJackPotController>();

            // These per-reel lists must exist before UpdateSymbolPrize, DoReelCalculation,
            // UpdatePrize or MSUpdatePrize run, because those methods only clear and fill them.
            for (int n = 0; n < reelBasedLSArray.Length; n++)
            {
                reelBasedLSArray[n] = new List<LockedSYmbolInfo>();
            }
            for (int n = 0; n < msreelBasedLSArray.Length; n++)
            {
                msreelBasedLSArray[n] = new List<LockedSYmbolInfo>();
            }
        }

        /// <summary>
        /// Walks every strip position of every reel. On the first call it records each symbol,
        /// upper-cased, in reelsSetSaved. Every call rewrites positions holding X or x as lowercase
        /// x. Example: a 30-symbol reel yields a 30-entry snapshot.
        /// </summary>
        public void ChangeReelSet()
        {
            for (int reelIndex = 0; reelIndex < _reelsModel.GetNumberOfReels(); reelIndex++)
            {
                int symbolOnReelDisplayed = _reelsModel.GetNumberOfSymbolsOnReel(reelIndex);

                for (int symbolOnReel = 0; symbolOnReel < symbolOnReelDisplayed; symbolOnReel++)
                {
                    {
                        var symbol = _reelsModel.GetSymbolOnReel(reelIndex, symbolOnReel).ToLower();
                        // Later calls leave the first snapshot in place, so it keeps the original
                        // symbols even after X symbols were written into the strips.
                        if (!isReelSetSaved)
                        {
                            if (reelsSetSaved[reelIndex] != null)
                            {
                                reelsSetSaved[reelIndex].Add(symbol.ToUpper());
                            }
                            else
                            {
                                reelsSetSaved[reelIndex] = new List<string>();
                                reelsSetSaved[reelIndex].Add(symbol.ToUpper());
                            }
                        }
                        if (symbol == "x")
                        {
                            _reelsModel.ReplaceSymbolInReel(reelIndex, symbolOnReel, symbol);
                        }
                    }
                }
            }

            isReelSetSaved = true;
        }

        /// <summary>
        /// Returns every active overlay to the pool, resetting its tint and prize, and hides the
        /// presentation panel.
        /// </summary>
        public void HideExtraReel()
        {
            ObjectPooler.RecollectAllinPool();
            _MMWinPresentaionView.ActivateThePanel(false);
        }

        /// <summary>
        /// Restores every position currently holding X or x from the snapshot at the same index.
        /// Restored symbols come back upper-cased. ChangeReelSet must have saved the snapshot
        /// first, or a missing reel list throws on the first X found.
        /// </summary>
        public void ResetReelSet()
        {
            for (int reelIndex = 0; reelIndex < _reelsModel.GetNumberOfReels(); reelIndex++)
            {
                int symbolOnReelDisplayed = _reelsModel.GetNumberOfSymbolsOnReel(reelIndex);

                for (int symbolOnReel = 0; symbolOnReel < symbolOnReelDisplayed; symbolOnReel++)
                {
                    {
                        var symbol = _reelsModel.GetSymbolOnReel(reelIndex, symbolOnReel).ToLower();
                        if (symbol == "x")
                        {
                            _reelsModel.ReplaceSymbolInReel(reelIndex, symbolOnReel, reelsSetSaved[reelIndex][symbolOnReel]);
                        }
                    }
                }
            }
        }


        public long GetAccumalatedJackpot()
        {
            return JackPotAccumaltor;
        }


        /// <summary>
        /// Shows the respins left after this one without changing the spin data. Example: respins 3
        /// shows 2, respins 1 shows LAST RESPIN, and respins 0 leaves the top bar untouched.
        /// </summary>
        public void DecrementRespin()
        {
            int respinNo = int.Parse(_spinDataProvider.CurrentSpinResult.GameSpecificValues["respins"].ToString());

            if (respinNo > 0)
            {
                respinNo--;
                if (respinNo > 0)
                {
                    _MMWinPresentaionView.SetTopBarMsg(respinNo + "");
                }
                else if (respinNo == 0)
                {
                    _MMWinPresentaionView.SetTopBarCustomMsg("LAST RESPIN");
                }
                _MMWinPresentaionView.HighLightTopBar();
            }
        }

        /// <summary>
        /// Starts a round only when none is running and respins is 3. Starting snapshots the strips
        /// and creates or empties WinningSymbolList, which later steps add to. Every call then
        /// refreshes the top bar and locks the current spin's new cells.
        /// </summary>
        public void IntializeMagicScatterFeature()
        {
            int respinNo = int.Parse(_spinDataProvider.CurrentSpinResult.GameSpecificValues["respins"].ToString());

            if (!MagicScatterStarted && respinNo == 3)
            {
                ChangeReelSet();
                MagicScatterStarted = true;
                if (WinningSymbolList != null)
                {
                    WinningSymbolList.Clear();
                }
                else
                {
                    WinningSymbolList = new List<MMMagicSymbolController>();
                }
            }
            _MMWinPresentaionView.ClearTopBar();

            // A positive count is shown as a number and animated when it is 3. Zero or less shows
            // the completion message instead.
            if (_MMWinPresentaionView != null && respinNo > 0)
            {
                _MMWinPresentaionView.SetTopBarMsg(respinNo + "");
                if (respinNo == 3)
                {
                    _MMWinPresentaionView.AnimateTopBar();
                }
            }
            else
            {
                _MMWinPresentaionView.SetTopBarCustomMsg("FEATURE COMPLETED");
                _MMWinPresentaionView.AnimateTopBar();
            }
            // This runs on every call, so newly locked cells get overlays even when the count has
            // reached zero.
            FillLockedSYmbolInfo();
        }

        /// <summary>
        /// Clears all 15 cell marks, so the next round treats every cell as unlocked.
        /// </summary>
        private void ResetGridMark()
        {
            for (var i = 0; i < 3; i++)
            {
                for (var j = 0; j < 5; j++)
                {
                    gridMarking[i, j] = 0;
                }
            }
        }

        private void ResetFeature()
        {
            ResetGridMark();
        }
        /// <summary>
        /// Ends a round. It clears cell marks and totals, restores the strips from the snapshot,
        /// and clears the started flag so the next respins value of 3 begins a new round. Overlays
        /// stay out of the pool; HideExtraReel returns them.
        /// </summary>
        public void CleanUp()
        {
            ResetFeature();
            JackPotAccumaltor = 0;
            collectionCOunter = 0;
            prizeAccumaltor = 0;
            ResetReelSet();
            if (WinningSymbolList != null)
            {
                WinningSymbolList.Clear();
            }
            MagicScatterStarted = false;

        }

        /// <summary>
        /// Sorts the placed coins with SortCoin and collects them one per second. TrailComplete
        /// indexes this list, so it must not change while the coroutine runs.
        /// </summary>
        public void RunCollectionEffect()
        {
            countOfcoin = 0;
            timeInterval = 1f;
            SortCoin x = new SortCoin();

            WinningSymbolList.Sort(x);

            StartCoroutine(ExecuteCollection());
        }

        /// <summary>
        /// For each coin it waits timeInterval, starts the coin's trail, plays the travel sound and
        /// adds the coin's prize. Example: prizes 100, 250 and 50 show 100, 350 and 400 on the top
        /// bar, and only the last call passes true.
        /// </summary>
        IEnumerator ExecuteCollection()
        {

            while (countOfcoin < WinningSymbolList.Count)
            {
                yield return new WaitForSeconds(timeInterval);
                WinningSymbolList[countOfcoin].SetAndTrigger(timeInterval, countOfcoin);
                _AduioPlayer.PlayOneShotClip("SFX_DollarTravel");

                prizeAccumaltor += WinningSymbolList[countOfcoin]._prizeValue;

                if (countOfcoin == WinningSymbolList.Count - 1)
                {
                    _MMWinPresentaionView.AnimateTopBar(prizeAccumaltor, true);
                }
                else
                {
                    _MMWinPresentaionView.AnimateTopBar(prizeAccumaltor, false);
                }
                countOfcoin++;
                if (countOfcoin == WinningSymbolList.Count)
                {
                    StopCoroutine(ExecuteCollection());
                }
            }

        }

        /// <summary>
        /// Called through each overlay's AnimationComplete when its trail lands. It dims that coin
        /// half a second later and enlarges the win display with the total collected so far.
        /// </summary>
        public void TrailComplete(int no)
        {
            StartCoroutine(DimSymbol(no, 0.5f));
            _MMWinPresentaionView.PlayEnlargeAnimation(prizeAccumaltor);
        }

        IEnumerator DimSymbol(int symbolNo, float delay)
        {
            yield return new WaitForSeconds(delay);
            WinningSymbolList[symbolNo].DImSymbol(true);
        }
        /// <summary>
        /// Parses the lockedSymbols entries, each with x, y, prize and jp, and keeps only cells not
        /// yet marked in gridMarking. For each kept cell it writes x into the matching strip
        /// position, then places a coin overlay and records it for collection.
        /// </summary>
        private void FillLockedSYmbolInfo()
        {
            if (_CurrentLockedSymbolList != null)
            {
                _CurrentLockedSymbolList.Clear();
            }
            else
            {
                _CurrentLockedSymbolList = new List<LockedSYmbolInfo>();
            }


            // reelStops[x] is treated as the strip index shown in the middle row, y 1.
            int[] reelStops = _spinDataProvider.CurrentSpinResult.ReelStops;

            var symbols = _spinDataProvider.CurrentSpinResult.GameSpecificValues["lockedSymbols"] as List<object>;
            foreach (var symbol in symbols)
            {
                var className = symbol as Dictionary<string, object>;

                LockedSYmbolInfo locksymbolData;

                locksymbolData.x = int.Parse(className["x"].ToString());
                locksymbolData.y = int.Parse(className["y"].ToString());
                locksymbolData.prize = long.Parse(className["prize"].ToString());
                locksymbolData.jp = className["jp"].ToString();
                // Cells locked on earlier spins stay marked, so an entry repeated in later spin
                // results is placed and counted once.
                if (gridMarking[locksymbolData.y, locksymbolData.x] == 0)
                {

                    gridMarking[locksymbolData.y, locksymbolData.x] = 1;

                    if (_CurrentLockedSymbolList != null)
                    {
                        _CurrentLockedSymbolList.Add(locksymbolData);


                        // Maps row to strip index: y 1 uses the stop, y 0 the index before it and
                        // y 2 the index after, wrapping at both ends. Example: on a 20-symbol
                        // strip with stop 0, row 0 maps to index 19; with stop 19, row 2 maps to
                        // index 0.
                        if (locksymbolData.y == 1)
                        {
                            _reelsModel.ReplaceSymbolInReel(locksymbolData.x, reelStops[locksymbolData.x], "x");

                        }
                        else if (locksymbolData.y == 0)
                        {
                            if (reelStops[locksymbolData.x] != 0)
                            {
                                _reelsModel.ReplaceSymbolInReel(locksymbolData.x, reelStops[locksymbolData.x] - 1, "x");

                            }
                            else if (reelStops[locksymbolData.x] == 0)
                            {
                                _reelsModel.ReplaceSymbolInReel(locksymbolData.x, _reelsModel.GetNumberOfSymbolsOnReel(locksymbolData.x) - 1, "x");

                            }

                        }
                        else if (locksymbolData.y == 2)
                        {
                            if (reelStops[locksymbolData.x] == _reelsModel.GetNumberOfSymbolsOnReel(locksymbolData.x) - 1)// endterm
                            {
                                _reelsModel.ReplaceSymbolInReel(locksymbolData.x, 0, "x");

                            }
                            else
                            {

                                _reelsModel.ReplaceSymbolInReel(locksymbolData.x, reelStops[locksymbolData.x] + 1, "x");
                            }
                        }
                    }
                }
            }


            foreach (LockedSYmbolInfo locksymbolData in _CurrentLockedSymbolList)
            {
                // Looks up the visible tile by (reel, row). A cell with no visible tile gets no
                // overlay, no counter step and no list entry.
                var tileView = _visibleTilesModel.GetTileForCoord(new Vector2(locksymbolData.x, locksymbolData.y));
                if (tileView != null)
                {
                    // A tile already showing X also gets the prize on its own number bar.
                    if (tileView.SymbolId == "X")
                    {
                        MMMagicSymbolController ImagicSymbolController = tileView.TileAnimator.Animator.gameObject.GetComponentInParent<MMMagicSymbolController>();
                        ImagicSymbolController.SetPrizeValue(locksymbolData.prize);
                        ImagicSymbolController.ActivateNumberBar();
                    }

                    GameObject newScatter = ObjectPooler.GetPooledObject();
                    newScatter.transform.position = tileView.TileAnimator.Animator.gameObject.transform.position;

                    newScatter.transform.parent = ParallelReelset[locksymbolData.x].transform;

                    var animator = newScatter.gameObject.GetComponent<Animator>();
                    // Clears any pending stop trigger before starting the potential-win animation.
                    // DImSymbol(false) sets that trigger when the pool recollects the object.
                    animator.ResetTrigger(TriggerStop);
                    animator.SetTrigger(PotentialWinTrigger);
                    collectionCOunter++;
                    _MMWinPresentaionView.UpdateCollectionCounter(collectionCOunter);

                    MMMagicSymbolController ScatterSymbols = newScatter.gameObject.GetComponent<MMMagicSymbolController>();

                    // Subscribes TrailComplete so the overlay reports its list index back when its
                    // trail lands.
                    ScatterSymbols.AnimationComplete += TrailComplete;
                    ScatterSymbols.SetTargetPostion(targetTransForm.position);
                    ScatterSymbols.ActivateNumberBar();
                    WinningSymbolList.Add(ScatterSymbols);
                    ScatterSymbols.SetXY(locksymbolData.x, locksymbolData.y);
                    ScatterSymbols.SetPrizeValue(locksymbolData.prize);
                    // A jackpot coin's value comes from the jackpot controller instead of the
                    // entry's prize. Its label shows the jackpot id, and its amount counts toward
                    // both JackPotAccumaltor and the collected total.
                    if (locksymbolData.jp != "NONE")
                    {

                        JackPotAccumaltor += _MMJackPotController.GetJackPotAmount(locksymbolData.jp);
                        ScatterSymbols.SetPrizeValue(_MMJackPotController.GetJackPotAmount(locksymbolData.jp));
                        ScatterSymbols.SetJackpotValue(locksymbolData.jp);
                    }


                }
            }
        }

        /// <summary>
        /// Groups every lockedSymbols entry by reel into msreelBasedLSArray. It writes X into the
        /// strip for each entry whose cell is not yet marked, using the same row-to-index mapping
        /// as FillLockedSYmbolInfo. gridMarking is left unchanged, so FillLockedSYmbolInfo still
        /// treats those cells as new.
        /// </summary>
        public void DoReelCalculation()
        {
            int[] reelStops = _spinDataProvider.CurrentSpinResult.ReelStops;

            var symbols = _spinDataProvider.CurrentSpinResult.GameSpecificValues["lockedSymbols"] as List<object>;
            var prizeValueList = new List<LockedSYmbolInfo>();

            msclearList();


            foreach (var symbol in symbols)
            {
                var className = symbol as Dictionary<string, object>;

                LockedSYmbolInfo symbolData;

                symbolData.x = int.Parse(className["x"].ToString());
                symbolData.y = int.Parse(className["y"].ToString());
                symbolData.prize = long.Parse(className["prize"].ToString());
                symbolData.jp = className["jp"].ToString();
                // Entries are added even for cells already locked, so MSUpdatePrize refreshes old
                // and new coins alike.
                msreelBasedLSArray[symbolData.x].Add(symbolData);


                if (gridMarking[symbolData.y, symbolData.x] == 0)
                {

                    if (symbolData.y == 1)
                    {
                        _reelsModel.ReplaceSymbolInReel(symbolData.x, reelStops[symbolData.x], "X");

                    }
                    else if (symbolData.y == 0)
                    {
                        if (reelStops[symbolData.x] != 0)
                        {
                            _reelsModel.ReplaceSymbolInReel(symbolData.x, reelStops[symbolData.x] - 1, "X");

                        }
                        else if (reelStops[symbolData.x] == 0)
                        {
                            _reelsModel.ReplaceSymbolInReel(symbolData.x, _reelsModel.GetNumberOfSymbolsOnReel(symbolData.x) - 1, "X");

                        }

                    }
                    else if (symbolData.y == 2)
                    {
                        if (reelStops[symbolData.x] == _reelsModel.GetNumberOfSymbolsOnReel(symbolData.x) - 1)// endterm
                        {
                            _reelsModel.ReplaceSymbolInReel(symbolData.x, 0, "X");

                        }
                        else
                        {

                            _reelsModel.ReplaceSymbolInReel(symbolData.x, reelStops[symbolData.x] + 1, "X");
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Rebuilds reelBasedLSArray by grouping every lockedSymbols entry by reel x, for
        /// UpdatePrize; no strips or marks change.
        /// </summary>
        public void UpdateSymbolPrize()
        {
            var symbols = _spinDataProvider.CurrentSpinResult.GameSpecificValues["lockedSymbols"] as List<object>;
            var prizeValueList = new List<LockedSYmbolInfo>();
            clearList();

            foreach (var symbol in symbols)
            {
                var className = symbol as Dictionary<string, object>;

                LockedSYmbolInfo symbolData;

                symbolData.x = int.Parse(className["x"].ToString());
                symbolData.y = int.Parse(className["y"].ToString());
                symbolData.prize = long.Parse(className["prize"].ToString());
                symbolData.jp = className["jp"].ToString();

                prizeValueList.Add(symbolData);

                reelBasedLSArray[symbolData.x].Add(symbolData);

            }
        }

        private void clearList()
        {
            for (int j = 0; j < reelBasedLSArray.Length; j++)
            {
                reelBasedLSArray[j].Clear();
            }
        }

        private void msclearList()
        {
            for (int j = 0; j < msreelBasedLSArray.Length; j++)
            {
                msreelBasedLSArray[j].Clear();
            }
        }
        /// <summary>
        /// For each entry on the given reel whose visible tile shows X, labels the tile with its
        /// jackpot id or its prize. On reel 4, each such tile also plays its attention animation.
        /// </summary>
        public void UpdatePrize(int reelIndex)
        {
            foreach (LockedSYmbolInfo locksymbolData in reelBasedLSArray[reelIndex])
            {
                var tileView = _visibleTilesModel.GetTileForCoord(new Vector2(locksymbolData.x, locksymbolData.y));
                if (tileView != null)
                {
                    if (tileView.SymbolId == "X")
                    {
                        MMMagicSymbolController ImagicSymbolController = tileView.TileAnimator.Animator.gameObject.GetComponentInParent<MMMagicSymbolController>();
                        if (locksymbolData.jp != "NONE")
                        {
                            ImagicSymbolController.SetJackpotValue(locksymbolData.jp);

                        }
                        else
                        {
                            ImagicSymbolController.SetPrizeValue(locksymbolData.prize);

                        }
                        if (reelIndex == 4)
                        {
                            ImagicSymbolController.PlayAttention();
                        }

                    }


                }
            }
        }

        /// <summary>
        /// Works like UpdatePrize but reads the lists that DoReelCalculation filled, so
        /// DoReelCalculation must run for the current spin first.
        /// </summary>
        public void MSUpdatePrize(int reelIndex)
        {
            foreach (LockedSYmbolInfo locksymbolData in msreelBasedLSArray[reelIndex])
            {
                var tileView = _visibleTilesModel.GetTileForCoord(new Vector2(locksymbolData.x, locksymbolData.y));
                if (tileView != null)
                {
                    if (tileView.SymbolId == "X")
                    {
                        MMMagicSymbolController ImagicSymbolController = tileView.TileAnimator.Animator.gameObject.GetComponentInParent<MMMagicSymbolController>();
                        if (locksymbolData.jp != "NONE")
                        {
                            ImagicSymbolController.SetJackpotValue(locksymbolData.jp);

                        }
                        else
                        {
                            ImagicSymbolController.SetPrizeValue(locksymbolData.prize);

                        }

                        if (reelIndex == 4)
                        {
                            ImagicSymbolController.PlayAttention();
                        }

                    }


                }
            }
        }

    }
}
