/*
 * MonoBehaviour that shows the free-spin picker, stores the awarded count and callback, and reacts
 * to the player's choice. The chosen shirt reveals the real award, and the other shirts reveal
 * alternative counts. Injection registers this view with the presenter. The task then calls
 * ActiavteCherryPicker, and a UI event calls OnTshirtSelect. The completion callback is handed to
 * each shirt controller, which runs it after its flip animation, so picker completion is driven by
 * the chosen shirt.
 */
using System.Collections;
using System.Collections.Generic;
using Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MonteCarlo;
using Raltero.Slots.GameModes.Gambling.Presenters;
using Raltero.Slots.Reels.Factories.Views;
using UnityEngine;
using Vectrosity;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public class FSCherryPickerView:MonoBehaviour
    {
        private FSCherryPickerPresenter _fSCherryPickerPresenter;
        public GameObject CherryPickerObject;
        private System.Action _onComplete;
        public MMTshirtController[] _MTshirtControllerList;
        public string[] triggerList;
        private int noofFreeSpinRecieved;
        private string TriggerNoWin="TriggerNoWin";
        public float animationDelay = 0.5f;
        /// <summary>
        /// Ensures only the first selection after activation counts; reset whenever the picker
        /// object is shown or hidden, but only if CherryPickerObject is assigned.
        /// </summary>
        private bool touchEventAlreadyTaken;
        
        [Inject]
        public void Init(FSCherryPickerPresenter fSCherryPickerPresenter)
        {
            _fSCherryPickerPresenter = fSCherryPickerPresenter;
            _fSCherryPickerPresenter.View = this;
        }

        void Start()
        {
            EnableCherryPicker(false);
        }

        private void EnableCherryPicker(bool value)
        {
            if (CherryPickerObject != null)
            {
                touchEventAlreadyTaken = false;
                CherryPickerObject.SetActive(value);
            }
        }
        
        public void ActiavteCherryPicker(int noOfFreeSpin,System.Action onCompelete)
        {
            EnableCherryPicker(true);
            _onComplete = onCompelete;
            noofFreeSpinRecieved = noOfFreeSpin;
        }
        
        public void OnTshirtSelect(int tshirtNo)
        {
            if (!touchEventAlreadyTaken)
            {
                touchEventAlreadyTaken = true;
                // Removing the awarded count leaves two decoy values for the unchosen shirts.
                // Example: an award of 10 leaves {8, 12}, so the other shirts show 8 and 12 in
                // index order. An award outside this list leaves all three values, and only the
                // first two are used.
                List<int> countList =new List<int>(){ 8,10,12 };
                
                if (countList.Contains(noofFreeSpinRecieved))
                {

                    countList.Remove(noofFreeSpinRecieved);
                }
                int countIndex = 0;
                // Covers shirt indices 0 to 2, so _MTshirtControllerList and triggerList need at
                // least three entries in matching order.
                for (int index = 0; index < 3; index++)
                {
                    if (index == tshirtNo)
                    {
                        _MTshirtControllerList[index].SetEnableText(noofFreeSpinRecieved + "");
                        // The chosen shirt fires its own trigger from triggerList at once and
                        // receives the completion callback. Its controller marks itself selected
                        // through SetEnableText.
                        _MTshirtControllerList[index].SetTriggerForButton(triggerList[index], _onComplete);
                    }
                    else
                    {
                        // Unchosen shirts are revealed after animationDelay seconds. This lets the
                        // chosen shirt's animation start first.
                        StartCoroutine(SetNoWinTrigger(index,countList[countIndex]));
                        countIndex++;
                    }
                }
            }
        }
        
        private IEnumerator SetNoWinTrigger(int tshirtNo,int countNo)
        {
            yield return new WaitForSeconds(animationDelay);
            _MTshirtControllerList[tshirtNo].SetDisabelText(countNo+"");
            _MTshirtControllerList[tshirtNo].SetTriggerForButton(TriggerNoWin, _onComplete);
        }
        
        /// <summary>
        /// Clears _onComplete before invoking it, so a second call does not run the callback again.
        /// The picker is hidden either way.
        /// </summary>
        public void OnCherryPickingDone()
        {
            if (_onComplete != null)
            {
                System.Action onComplete = _onComplete;
                _onComplete = null;
                onComplete();
            }
            EnableCherryPicker(false);
        }

    }
}
