/*
 * Drives the dice widget through a roll. A tap disables input, plays the roll sound and looped
 * "Roll State" animation, and dispatches onTapDiceSignal. A board update then plays the "Dice"
 * plus number result animation, and its Spine completion dispatches startNPCMovement.
 * Roll-complete, TLC-complete and spin-result signals later re-enable, reset or hide the dice
 * based on MetaDiceBoardModel and PlayerModel state. Every listener added in OnInit is removed in
 * Cleanup, along with the coroutine group named below.
 */
using System.Collections;
using UnityEngine;
using Zenject;
using com.norvedor.videobingo.audio;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class DiceBoardRollDiceMediator : VBSceneMediator
    {
        private DiceBoardRollDiceView _view;
        /// <summary>
        /// Key for this mediator's coroutine group; Cleanup removes the manager registered under
        /// the same key.
        /// </summary>
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.diceBoard.DiceBoardRollDiceMediator";
        [Inject]
        public new DiceBoardRollDiceView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }
        [Inject] public MetaDiceBoardModel diceBoardModel { get; set; }
        [Inject] public CollectionsModel collectionsModel { get; set; }
        [Inject] public OnLoadNewBoardSignal onLoadNewBoardSignal { get; set; }
        [Inject] public OnUpdateBoardSignal onUpdateBoardSignal { get; set; }
        [Inject] public OnTapDiceSignal onTapDiceSignal { get; set; }
        [Inject] public StartNPCMovement startNPCMovement { get; set; }
        [Inject] public OnRollCompleteSignal onRollCompleteSignal { get; set; }
        [Inject] public OnTLCCompleteSignal onTLCCompleteSignal { get; set; }
        [Inject] public ProcessDiceBoardSpinResult processResult { get; set; }

        [Inject] public PlayerModel playerModel { get; set; }
        [Inject] public MetaGameObjectRefs metaGameObjectRefs { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.TapButton.onClick.AddListener(OnDiceTap);
            view.ShowDice(false);
            onLoadNewBoardSignal.AddListener(OnLoadNewBoard);
            onUpdateBoardSignal.AddListener(OnUpdateDiceResult);
            onRollCompleteSignal.AddListener(OnRollComplete);
            onTLCCompleteSignal.AddListener(OnTLCComplete);
            processResult.AddListener(ProcessSpinResult);
        }

        private void OnLoadNewBoard()
        {
            // Once the meta game is complete the dice stay hidden and no level info is refreshed.
            view.ShowDice(!diceBoardModel.isMetaGameComplete);
            if (!diceBoardModel.isMetaGameComplete)
            {
                UpdateLevelInfo();
                // For players new to the metagame the dice state is refreshed in
                // OnUpdateDiceResult instead.
                if (!playerModel.IsUserNewToMetagame)
                {
                    UpdateDiceState();
                }
            }
        }

        private void OnDiceTap()
        {
            // Disabled at once so the button cannot dispatch another tap before the result
            // arrives; UpdateDiceState re-enables it only while rolls remain.
            view.ToggleTapButton(false);

            CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_Dice_Roll", true);
            metaGameObjectRefs.GetBackToBingoBtn().interactable = false;
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;

            // Cleared before the tap signal is dispatched, so its handlers see it false.
            diceBoardModel.isAckCall = false;
            onTapDiceSignal.Dispatch(true);
            view.ShowTapToRoll(false);
            // The roll animation loops on track 0 until PlayDiceRollAnim clears the tracks.
            view.DiceAnim.state.SetAnimation(0, "Roll State", true);
        }

        public void OnUpdateDiceResult()
        {
            UpdateLevelInfo();
            if (playerModel.IsUserNewToMetagame)
            {
                UpdateDiceState();
            }
            // With no dice result only the collectible text is refreshed and no result animation
            // plays.
            if (diceBoardModel.currentDiceResult != null)
            {
                PlayDiceRollAnim(diceBoardModel.currentDiceResult.diceNumber);
            }
        }

        private void PlayDiceRollAnim(int diceNumber)
        {
            CommonReferenceCache.instance.gameObjectRefs.GetAudioController().StopSound("SFX_Dice_Roll", false);
            CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_Dice_Bounce", true);
            // Clearing the tracks stops the looping roll animation so the non-looping result
            // animation replaces it.
            view.DiceAnim.state.ClearTracks();
            view.DiceAnim.state.SetAnimation(0, "Dice" + diceNumber, false);
            // The bounce sound stops 0.5 s before the result animation ends, for example after 1.5
            // s for a 2.0 s animation. diceNumber must match an animation named Dice plus that
            // number in the skeleton data.
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, StopDiceBounceSound((view.DiceAnim.state.Data.SkeletonData.FindAnimation("Dice" + diceNumber).Duration) - 0.5f));
            // Subscribes to the track entry just started; OnDiceAnimComplete unsubscribes from
            // track 0's current entry, so that must still be the same entry.
            view.DiceAnim.state.GetCurrent(0).Complete += OnSpineAnimationComplete;
        }

        IEnumerator StopDiceBounceSound(float time)
        {
            yield return new WaitForSeconds(time);
            CommonReferenceCache.instance.gameObjectRefs.GetAudioController().StopSound("SFX_Dice_Bounce", false);
        }

        private void OnSpineAnimationComplete(Spine.AnimationState state, int trackIndex, int loopCount)
        {
            OnDiceAnimComplete();
            UpdateLevelInfo();
        }

        public void OnDiceAnimComplete()
        {
            view.DiceAnim.state.GetCurrent(0).Complete -= OnSpineAnimationComplete;
            startNPCMovement.Dispatch();
        }

        public void UpdateDiceState()
        {
            // With rolls left the tap prompt, button and dice are shown. At zero the "get more"
            // text replaces them and the dice object is deactivated.
            if (diceBoardModel.currentDiceState.rollCount > 0)
            {
                view.ShowTapToRoll(true);
                view.ToggleTapButton(true);
                view.ShowGetMoreText(false);
                if (!view.DiceAnim.gameObject.activeInHierarchy)
                {
                    view.DiceAnim.gameObject.SetActive(true);
                }
            }
            else
            {
                view.ShowGetMoreText(true);
                view.ShowTapToRoll(false);
                view.ToggleTapButton(false);
                view.DiceAnim.gameObject.SetActive(false);
            }
        }

        private void ResetDiceState()
        {
            view.ShowTapToRoll(false);
            view.ToggleTapButton(false);
            view.ShowGetMoreText(false);
        }

        private void ProcessSpinResult()
        {
            // For players new to the metagame all dice prompts are hidden while the spin result is
            // processed.
            if (playerModel.IsUserNewToMetagame)
            {
                ResetDiceState();
            }
        }

        private void UpdateLevelInfo()
        {
            view.SetCollectibleInfo(collectionsModel.GetCollectiblesCount(), diceBoardModel.currentDiceState.collectiblesRequired);
        }

        private void OnRollComplete()
        {
            // A completed level hides every dice prompt; otherwise the prompts follow the
            // remaining roll count.
            if (diceBoardModel.isLevelComplete)
            {
                ResetDiceState();
            }
            else
            {
                UpdateDiceState();
            }
        }

        public void OnTLCComplete()
        {
            view.ShowDice(false);
        }

        public override void Cleanup()
        {
            try
            {
                // The coroutine group is removed before the listeners are detached.
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
                view.TapButton.onClick.RemoveListener(OnDiceTap);
                onLoadNewBoardSignal.RemoveListener(OnLoadNewBoard);
                onUpdateBoardSignal.RemoveListener(OnUpdateDiceResult);
                onRollCompleteSignal.RemoveListener(OnRollComplete);
                onTLCCompleteSignal.RemoveListener(OnTLCComplete);
                processResult.RemoveListener(ProcessSpinResult);
            }
            catch (System.Exception ex)
            {
                VBLog.LogHandledException(new LogException("[DiceBoardRollDiceMediator]: Cleanup: Error : ", ex));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
