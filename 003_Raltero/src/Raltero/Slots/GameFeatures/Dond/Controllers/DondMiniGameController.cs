/*
 * Drives the case-opening mini-game. It holds the round's game data, tracks phase progress and the
 * player's choices, and hands all presentation work to View. Each step method stores the caller's
 * callback or passes it on; the matching input method (SelectCase, Deal/NoDeal, Swap/NoSwap,
 * Peek/NoPeek, Continue) later fires that stored callback to resume the sequence. View must be set
 * before Init, and Init must run before any other call, because Init reads phases[0] and calls the
 * view. Case values arrive as amounts and become multipliers by dividing them by the current coin
 * value. A pool of the remaining config multipliers decides whether each reveal is rated good or
 * bad.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Audio;
using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Dond.Config;
using Raltero.Slots.GameFeatures.Dond.SpinService;
using Raltero.Slots.GameFeatures.Dond.Views;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Dond.Controllers
{
    public class DondMiniGameController
    {
        [Inject] private IBetModel _betModel;
        [Inject] private IAudioSources _audioSources;
        [Inject] private DondConfig _dondConfig;

        /// <summary>
        /// These start as no-op delegates, so firing one before its step has stored a callback does
        /// nothing. Callers may pass null, which is why the stored callbacks are always fired with
        /// ?.Invoke.
        /// </summary>
        private Action _onSelectMyCaseComplete = () => { };
        private Action _onSelectNextCaseComplete = () => { };
        private Action _onBankerOfferComplete = () => { };
        private Action _onOptionToSwapComplete = () => { };
        private Action _onOptionToPeekComplete = () => { };
        private Action _onOptionToContinueComplete = () => { };

        public DondGameData.Phase FinalDeal => _finalDeal;

        /// <summary>
        /// The phase whose offer ends the game. Null means no deal has been accepted yet.
        /// </summary>
        private DondGameData.Phase _finalDeal;
        
        /// <summary>
        /// Index into phases. GoToNextPhase clamps it to the last phase.
        /// </summary>
        private int _phaseIndex;
        /// <summary>
        /// Gate for clicks on cases. Only SelectMyCase(Action) and SelectNextCase(Action) open it,
        /// and every completion path closes it.
        /// </summary>
        private bool _canSelectCases;
        private DondGameData _dondGameData;
        private MiniGameCaseView _myCaseView;
        private MiniGameCaseView _nextCaseView;
        private DondGameData.Phase _currentPhase;
        private MiniGameCaseView _finalCaseView;
        /// <summary>
        /// Working copy of the config multipliers. Revealed values are removed from it, and its
        /// average and contents set the ratings.
        /// </summary>
        private List<int> _remainingValues;
        /// <summary>
        /// Null means the choice has not been made yet. The first Swap/NoSwap or Peek/NoPeek call
        /// fixes the value, and any later call returns early.
        /// </summary>
        private bool? _swap;
        private bool? _peek;
        private bool _continue;
        private bool _quickPick;
        /// <summary>
        /// Set by InitBankerOffer and cleared by whichever of Deal or NoDeal runs first, so a
        /// duplicate click returns false.
        /// </summary>
        private bool _waitingForDecisionToDealOrNot;

        public DondMiniGameView View { private get; set; }

        /// <summary>
        /// Resets the per-round choices and starts at phase 0. An empty phases list makes the
        /// indexing below throw.
        /// </summary>
        public void Init(DondGameData dondGameData)
        {
            _finalDeal = null;
            _peek = null;
            _swap = null;
            _continue = false;
            _quickPick = false;
            _phaseIndex = 0;
            _myCaseView = null;
            _canSelectCases = false;
            _dondGameData = dondGameData;
            _currentPhase = _dondGameData.phases[_phaseIndex];

            View.InitialiseGame(_currentPhase.openCases.Count, _currentPhase.phaseNumber);
            // The list is copied so that removing revealed values never changes the config's own
            // list.
            _remainingValues = new List<int>(_dondConfig.MultiplerValues);
        }

        public void GoToNextPhase()
        {
            // Clamped: with 3 phases, index 2 stays 2. Repeated calls at the end keep replaying
            // the last phase, and each call clears the quick-pick flag.
            _phaseIndex = Mathf.Min(_phaseIndex + 1, _dondGameData.phases.Count - 1);
            _quickPick = false;
            _currentPhase = _dondGameData.phases[_phaseIndex];
        }

        public bool HasAcceptedBankersOffer()
        {
            return _finalDeal != null;
        }

        public bool HasPeeked()
        {
            // False both before the choice and after NoPeek. Use IsDefaultSwap-style null checks
            // to tell the two apart.
            return _peek.HasValue && _peek.Value;
        }

        public bool HasSwapped()
        {
            return _swap.HasValue && _swap.Value;
        }

        public bool IsDefaultSwap()
        {
            // True until Swap or NoSwap has been called in this round.
            return !_swap.HasValue;
        }

        public bool HasContinued()
        {
            return _continue;
        }

        public bool HasQuickPicked()
        {
            return _quickPick;
        }

        public bool IsFinalPhase()
        {
            // Compares with the clamped index, so this stays true once GoToNextPhase reaches the
            // end.
            return _phaseIndex == _dondGameData.phases.Count - 1;
        }

        public void ShowHudState(DondMiniGameView.HudState hudState, Action onComplete)
        {
            View.ShowHudState(hudState, onComplete);
        }

        public void ShowBackgroundState(DondMiniGameView.BackgroundState backgroundState, Action onComplete)
        {
            View.ShowBackgroundState(backgroundState, onComplete);
        }

        #region Cases

        /// <summary>
        /// Clicks are ignored while selection is closed or when the case is already selected. The
        /// first valid pick becomes my case; later picks open the next case until the phase has
        /// none left. The click sound plays only when a pick was accepted and a clip is assigned.
        /// </summary>
        public void SelectCase(MiniGameCaseView miniGameCaseView)
        {
            if (!_canSelectCases || miniGameCaseView.Selected) return;

            AudioClip clip = _dondConfig.CaseClickSound();

            if (!HasSelectedMyCase())
            {
                SelectMyCase(miniGameCaseView);
                if (clip != null)
                {
                    _audioSources.SoundEffects.PlayOneShot(clip);
                }
            }
            else if (!HasSelectedAllCases())
            {
                SelectNextCase(miniGameCaseView);
                if (clip != null)
                {
                    _audioSources.SoundEffects.PlayOneShot(clip);
                }
            }
        }

        /// <summary>
        /// Reveals every remaining case of the phase at once. The HUD change is started with a
        /// no-op callback, so the reveal does not wait for it.
        /// </summary>
        public void QuickSelectCases()
        {
            if (!_canSelectCases || HasSelectedAllCases()) return;
            _quickPick = true;
            ShowHudState(
                DondMiniGameView.HudState.CaseSelected,
                () => { }
            );
            
            SelectAllRemainingCases();
        }

        #endregion

        #region My Cases

        public bool HasSelectedMyCase()
        {
            return _myCaseView != null;
        }

        /// <summary>
        /// If my case was already chosen, this completes at once and fires the new callback without
        /// reopening selection.
        /// </summary>
        public void SelectMyCase(Action onSelectMyCasesComplete)
        {
            _onSelectMyCaseComplete = onSelectMyCasesComplete;
            if (!HasSelectedMyCase())
            {
                _canSelectCases = true;

                View.InitSelectMyCase(_currentPhase.openCases.Count, _currentPhase.phaseNumber);
            }
            else
            {
                SelectMyCaseComplete();
            }
        }

        private void SelectMyCase(MiniGameCaseView miniGameCaseView)
        {
            _myCaseView = miniGameCaseView;
            _myCaseView.Selected = true;
            // The cast truncates. For example, an amount of 5000 at coin value 50 gives 100, rated
            // GOOD because the limit of 100 is inclusive; 5050 gives 101, rated BAD.
            int multiplier = (int) (_dondGameData.myCase / _betModel.CurrentCoinValue);

            _myCaseView.Multiplier = multiplier;
            _myCaseView.Duration = DondConfig.Duration.NORMAL;
            _myCaseView.Rating = multiplier <= 100 ? DondConfig.Rating.GOOD : DondConfig.Rating.BAD;
            // The final-case view is prepared right away with my case's number and value for the
            // later swap and final reveal.
            View.FinalCase.Init(_myCaseView.Number, multiplier);

            SelectMyCaseComplete();
        }

        private void SelectMyCaseComplete()
        {
            _canSelectCases = false;
            _onSelectMyCaseComplete?.Invoke();
        }

        public void RevealMyCase(Action onComplete)
        {
            if (_myCaseView != null)
            {
                // The argument the view passes back is discarded; only completion matters here.
                View.RevealCase(_myCaseView, (x) => { onComplete?.Invoke(); });
            }
            else
            {
                onComplete?.Invoke();
            }
        }

        #endregion
        
        #region Next Cases

        public bool HasSelectedAllCases()
        {
            // Open cases are consumed from the phase's list, so an empty list means every case of
            // this phase has been opened.
            return _currentPhase.openCases.Count == 0;
        }

        /// <summary>
        /// When nothing is left to open, this completes at once and fires the callback without
        /// enabling clicks.
        /// </summary>
        public void SelectNextCase(Action onSelectNextCaseComplete)
        {
            _onSelectNextCaseComplete = onSelectNextCaseComplete;
            if (!HasSelectedAllCases())
            {
                _canSelectCases = true;
                View.InitSelectCases(_currentPhase.openCases.Count, _currentPhase.phaseNumber);
            }
            else
            {
                OnSelectNextCaseComplete();
            }
        }

        private void SelectNextCase(MiniGameCaseView miniGameCaseView)
        {
            _nextCaseView = miniGameCaseView;
            _nextCaseView.Selected = true;
            // The value comes from the front of the phase's list, whichever case the player
            // clicked; the clicked view only displays it. For example, openCases [2000, 600] at
            // coin value 20 shows 100. Remove drops only the first matching pool entry and does
            // nothing if the value is absent.
            var currentMultiplier = (int) (_currentPhase.openCases[0] / _betModel.CurrentCoinValue);
            _remainingValues.Remove(currentMultiplier);

            _nextCaseView.Multiplier = currentMultiplier;
            _nextCaseView.Duration = DondConfig.Duration.NORMAL;
            // BAD when the opened value is above the average of what is still in the pool. Average
            // throws on an empty pool, so at least one value must remain after the removal.
            _nextCaseView.Rating = currentMultiplier > _remainingValues.Average()
                ? DondConfig.Rating.BAD
                : DondConfig.Rating.GOOD;
            // Removing the front entry lets the next pick read the next amount and eventually
            // makes HasSelectedAllCases true.
            _currentPhase.openCases.RemoveAt(0);

            OnSelectNextCaseComplete();
        }

        private void SelectAllRemainingCases()
        {
            // Selection closes before the reveal so that clicks during the animation are ignored.
            _canSelectCases = false;

            if (HasSelectedAllCases())
            {
                
                return;
            }

            // A null result from the view leaves the phase untouched and never fires the stored
            // callback.
            var miniGameCaseViews = View.GetRandomCases(_currentPhase.openCases.Count);
            if (miniGameCaseViews == null)
                return;

            for (var index = 0; index < miniGameCaseViews.Count; index++)
            {
                var miniGameCaseView = miniGameCaseViews[index];
                miniGameCaseView.Selected = true;
                // Views and amounts are paired by position in the two lists.
                var currentMultiplier = (int) (_currentPhase.openCases[index] / _betModel.CurrentCoinValue);
                _remainingValues.Remove(currentMultiplier);
                miniGameCaseView.ShouldPlayCrowdSound = false;
                miniGameCaseView.Multiplier = currentMultiplier;
                miniGameCaseView.Duration = DondConfig.Duration.SHORT;
                // Each quick-revealed case is rated on its own against the fixed limit of 100,
                // with its crowd sound turned off.
                miniGameCaseView.Rating = currentMultiplier <= 100 ? DondConfig.Rating.GOOD : DondConfig.Rating.BAD;
            }

            // get rating by average of remaining values
            miniGameCaseViews[miniGameCaseViews.Count - 1].Rating =
                miniGameCaseViews.Aggregate(0, (a, b) => a + b.Multiplier) > _remainingValues.Average()
                    ? DondConfig.Rating.BAD
                    : DondConfig.Rating.GOOD;

            // Only the last case plays the crowd sound. Its rating above is replaced by a group
            // rating: the sum of all revealed multipliers against the pool average. For example,
            // reveals of 50 and 80 sum to 130; with a pool average of 120, the group is rated BAD.
            miniGameCaseViews[miniGameCaseViews.Count - 1].ShouldPlayCrowdSound = true;

            // The list is cleared only after the loop, because the loop reads amounts by index.
            _currentPhase.openCases.Clear();
            // The stored next-case callback fires only after the quick-reveal animation finishes.
            View.QuickRevealCases(miniGameCaseViews, OnSelectNextCaseComplete);
        }

        private void OnSelectNextCaseComplete()
        {
            _canSelectCases = false;

            _onSelectNextCaseComplete?.Invoke();
        }

        #endregion

        /// <summary>
        /// These view steps complete at once when there is no case to act on, so a sequence can run
        /// them unconditionally.
        /// </summary>
        public void MoveMyCaseToSelectedPosition(Action onComplete)
        {
            if (HasSelectedMyCase())
            {
                View.MoveToMyCaseSelectedPosition(_myCaseView, (x) => { onComplete?.Invoke(); });
            }
            else
            {
                onComplete?.Invoke();
            }
        }

        public void MoveSelectedCase(Action onComplete)
        {
            if (_nextCaseView != null)
            {
                View.MoveCase(_nextCaseView, (x) => { onComplete?.Invoke(); });
            }
            else
            {
                onComplete?.Invoke();
            }
        }

        public void RevealSelectedCase(Action onComplete)
        {
            if (_nextCaseView != null)
            {
                View.RevealCase(_nextCaseView, (x) => { onComplete?.Invoke(); });
            }
            else
            {
                onComplete?.Invoke();
            }
        }

        /// <summary>
        /// Clearing the next case makes the later Move, Reveal and spotlight calls skip straight to
        /// their callbacks.
        /// </summary>
        public void DeselectCase(Action onComplete)
        {
            _nextCaseView = null;

            if (onComplete != null)
                onComplete.Invoke();
        }

        public void ShowFinalCase(bool show, Action onComplete)
        {
            View.ShowFinalCase(show);

            if (onComplete != null)
                onComplete();
        }

        public void HideSelectedCases()
        {
            View.HideSelectedCases();
        }

        public void ShowBars(Action onComplete)
        {
            View.ShowBars(onComplete);
        }

        public void HideBars(Action onComplete)
        {
            View.HideBars(onComplete);
        }

        public void SelectGoldBars(Action onComplete)
        {
            View.SelectGoldBars(onComplete);
        }

        public void InitBankerOffer(Action onComplete)
        {
            // Opens the Deal/No Deal decision. The stored callback fires when the player chooses
            // either one.
            _waitingForDecisionToDealOrNot = true;
            _onBankerOfferComplete = onComplete;

            int nextPhase = _phaseIndex + 1;

            // Counts cases only when the next phase exists and is not the last. With 4 phases: at
            // index 1, the next index 2 is below 3, so phases[2]'s count is used; at index 2, the
            // next index 3 is not below 3, so the count is 0.
            int nextPhaseOpenCases = nextPhase < _dondGameData.phases.Count - 1
                ? _dondGameData.phases[nextPhase].openCases.Count
                : 0;
            // Passes the offer as a multiplier together with the coin value. The last argument is
            // the phase index minus one, which is -1 on the first phase.
            View.InitBankerOffer(_currentPhase.offer / _betModel.CurrentCoinValue, _betModel.CurrentCoinValue,
                nextPhaseOpenCases, _phaseIndex - 1);
        }

        /// <summary>
        /// Stores the current phase as the accepted deal and resumes the offer step. Returns false
        /// if no offer is waiting.
        /// </summary>
        public bool Deal()
        {
            if (!_waitingForDecisionToDealOrNot) return false;
            _waitingForDecisionToDealOrNot = false;
            _finalDeal = _dondGameData.phases[_phaseIndex];
            _onBankerOfferComplete?.Invoke();
            return true;
        }

        /// <summary>
        /// Declining clears any stored deal before resuming, so HasAcceptedBankersOffer reads
        /// false.
        /// </summary>
        public bool NoDeal()
        {
            if (!_waitingForDecisionToDealOrNot) return false;
            _waitingForDecisionToDealOrNot = false;
            _finalDeal = null;
            _onBankerOfferComplete?.Invoke();
            return true;
        }

        public void OptionToSwap(Action onComplete)
        {
            _onOptionToSwapComplete = onComplete;
            View.InitOptionToSwap();
        }

        /// <summary>
        /// The final case takes the number of the other case from View.GetFinalCase, and its value
        /// is the current offer as a multiplier. It is rated GOOD when that value is at least the
        /// previous phase's offer multiplier; on phase 0 the clamp compares the offer with itself,
        /// which gives GOOD. For example, an offer of 3000 at coin value 20 gives 150 against a
        /// previous 2400/20 = 120, so it is GOOD.
        /// </summary>
        public void Swap()
        {
            if (_swap.HasValue) return;

            _swap = true;
            _finalCaseView = View.FinalCase;
            _finalCaseView.Init(View.GetFinalCase().Number, -1);
            _finalCaseView.Duration = DondConfig.Duration.NORMAL;
            _finalCaseView.Multiplier = (int) (_currentPhase.offer / _betModel.CurrentCoinValue);
            View.SetSwapPosition(_swap.Value);

            // get the rating by previous phase banker's offer
            var prevPhase = _dondGameData.phases[Math.Max(_phaseIndex - 1, 0)];

            var prevMultiplier = prevPhase.offer / _betModel.CurrentCoinValue;
            _finalCaseView.Rating = _finalCaseView.Multiplier >= prevMultiplier
                ? DondConfig.Rating.GOOD
                : DondConfig.Rating.BAD;
            _onOptionToSwapComplete?.Invoke();
        }

        /// <summary>
        /// Same as Swap, but the final case keeps my case's number. The rating rule and the
        /// first-choice-wins guard are the same.
        /// </summary>
        public void NoSwap()
        {
            if (_swap.HasValue) return;

            _swap = false;
            _finalCaseView = View.FinalCase;
            _finalCaseView.Init(_myCaseView.Number, -1);
            _finalCaseView.Duration = DondConfig.Duration.NORMAL;
            _finalCaseView.Multiplier = (int) (_currentPhase.offer / _betModel.CurrentCoinValue);
            View.SetSwapPosition(_swap.Value);

            // get the rating by previous phase banker's offer
            var prevPhase = _dondGameData.phases[Math.Max(_phaseIndex - 1, 0)];

            var prevMultiplier = prevPhase.offer / _betModel.CurrentCoinValue;
            _finalCaseView.Rating = _finalCaseView.Multiplier >= prevMultiplier
                ? DondConfig.Rating.GOOD
                : DondConfig.Rating.BAD;

            _onOptionToSwapComplete?.Invoke();
        }

        /// <summary>
        /// Both final-case steps assume Swap, NoSwap, Peek or NoPeek has already set the final case
        /// view.
        /// </summary>
        public void MoveFinalCaseToRevealPosition(Action onComplete)
        {
            View.MoveFinalCaseToRevealPosition(_finalCaseView, (x) => { onComplete?.Invoke(); });
        }

        public void RevealFinalCase(Action onComplete)
        {
            View.RevealFinalCase(_finalCaseView, (x) => { onComplete?.Invoke(); });
        }

        public void OptionToPeek(Action onComplete)
        {
            _onOptionToPeekComplete = onComplete;
            View.InitOptionToPeek();
        }

        /// <summary>
        /// Removes the offer multiplier from the pool and then displays a random remaining value;
        /// Unity's integer Random.Range excludes the upper bound, so every index is valid. It is
        /// rated GOOD when the shown value is at most the offer. For example, with pool [50, 200]
        /// and an offer of 100, showing 50 is GOOD. An empty pool shows the offer itself, which is
        /// rated GOOD.
        /// </summary>
        public void Peek()
        {
            if (_peek.HasValue) return;

            _peek = true;
            _finalCaseView = View.FinalCase;
            _finalCaseView.Init(_myCaseView.Number, -1);
            _finalCaseView.Duration = DondConfig.Duration.NORMAL;
            var multiplier = (int) (_currentPhase.offer / _betModel.CurrentCoinValue);
            _remainingValues.Remove(multiplier);
            _finalCaseView.Multiplier = _remainingValues.Count > 0
                ? _remainingValues[UnityEngine.Random.Range(0, _remainingValues.Count)]
                : multiplier;
            _finalCaseView.Rating = _finalCaseView.Multiplier <= multiplier
                ? DondConfig.Rating.GOOD
                : DondConfig.Rating.BAD;
            _onOptionToPeekComplete?.Invoke();
        }

        /// <summary>
        /// Uses the same random pick as Peek, but rates GOOD when the shown value is at least the
        /// offer. With pool [50, 200] and an offer of 100, showing 50 is BAD. An empty pool shows
        /// the offer itself, which is rated GOOD.
        /// </summary>
        public void NoPeek()
        {
            if (_peek.HasValue) return;

            _peek = false;
            _finalCaseView = View.FinalCase;
            _finalCaseView.Init(_myCaseView.Number, -1);
            _finalCaseView.Duration = DondConfig.Duration.NORMAL;
            var multiplier = (int) (_currentPhase.offer / _betModel.CurrentCoinValue);
            _remainingValues.Remove(multiplier);
            _finalCaseView.Multiplier = _remainingValues.Count > 0
                ? _remainingValues[UnityEngine.Random.Range(0, _remainingValues.Count)]
                : multiplier;
            _finalCaseView.Rating = _finalCaseView.Multiplier >= multiplier
                ? DondConfig.Rating.GOOD
                : DondConfig.Rating.BAD;
            _onOptionToPeekComplete?.Invoke();
        }

        public void InitFinalResult(Action onComplete)
        {
            // If no deal was taken, the current phase becomes the final deal. From here on,
            // HasAcceptedBankersOffer is true.
            if (_finalDeal == null) _finalDeal = _dondGameData.phases[_phaseIndex];
            // The result always shows the current phase's offer, whether or not the stored deal is
            // an earlier phase. The callback fires at once, without waiting for the view.
            View.InitFinalResult(_currentPhase.offer / _betModel.CurrentCoinValue, _betModel.CurrentCoinValue);
            onComplete?.Invoke();
        }

        public void StartFinalRollUp(Action onComplete)
        {
            View.StartFinalResultRollUp(onComplete);
        }

        public void StopFinalRollUp()
        {
            View.StopFinalResultRollUp();
        }

        /// <summary>
        /// Only resets the flag and stores the callback; nothing is shown. Continue later stops the
        /// roll-up and resumes.
        /// </summary>
        public void InitOptionToContinue(Action onComplete)
        {
            _onOptionToContinueComplete = onComplete;
            _continue = false;
        }

        public void Continue()
        {
            _continue = true;
            StopFinalRollUp();
            _onOptionToContinueComplete?.Invoke();
        }

        public void SpotLightIntroSequence(Action onComplete, float delay)
        {
            View.ShowSpotlightSequence(onComplete, delay);
        }

        /// <summary>
        /// Completes at once when there is no next case or it has no spotlight. Otherwise the
        /// spotlight fires the callback when it finishes.
        /// </summary>
        public void ShowSelectedCaseSpotlight(Action onComplete, bool show)
        {
            if (_nextCaseView != null && _nextCaseView.SpotLight != null)
            {
                if (show)
                {
                    _nextCaseView.SpotLight.TurnOnSpotlight(onComplete);
                }
                else
                {
                    _nextCaseView.SpotLight.TurnOffSpotlight(onComplete);
                }
            }
            else
            {
                onComplete?.Invoke();
            }
        }
    }
    
}
