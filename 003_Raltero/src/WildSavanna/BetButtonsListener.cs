/*
 * Clears the win display whenever either bet button is clicked. The injected Init wires both
 * buttons to Stop. Stop hides the win message and the toaster, then stops every visible tile
 * animation and broadcasts a stop signal for wild animations. Clicks have no effect until Init has
 * run, because the listeners are only added there.
 */
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Utils;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace WildSavanna
{
    public class BetButtonsListener : MonoBehaviour
    {
        [SerializeField] private Button _decreaseBetButton;
        [SerializeField] private Button _increaseBetButton;
        
        private IMainAnimatorCustomParameterExecutor _animatorExecutor;
        private IMessageDisplayExecutor _messageDisplayExecutor;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private SignalBus _signalBus;
        
        [Inject]
        private void Init(IMainAnimatorCustomParameterExecutor animatorExecutor, 
            IMessageDisplayExecutor messageDisplayExecutor, 
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            SignalBus signalBus)
        {
            _animatorExecutor = animatorExecutor;
            _messageDisplayExecutor = messageDisplayExecutor;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _signalBus = signalBus;
            
            // Both buttons share one handler, so a decrease and an increase reset the display in
            // exactly the same way.
            _decreaseBetButton.onClick.AddListener(Stop);
            _increaseBetButton.onClick.AddListener(Stop);
        }

        private void Stop()
        {
            HideWinToaster();

            StopTilesAnimation();
        }
        
        private void HideWinToaster()
        {
            // Clears the message channel named "Default" and turns off the animator's
            // "BoolToaster" bool, which removes the win toaster.
            _messageDisplayExecutor.Clear("Default");
            _animatorExecutor.SetBoolParameter("BoolToaster", false);
        }
        
        private void StopTilesAnimation()
        {
            int reelsCount = _visibleStoppedTilesModel.GetNumReels();
            // Walks the reels by index from 0 to GetNumReels() - 1; with zero reels only the
            // signal below is fired.
            for (int i = 0; i < reelsCount; ++i)
            {
                foreach (var tile in _visibleStoppedTilesModel.GetTilesOnReel(i))
                    tile.TileAnimator.Animate(Raltero.Slots.Tiles.Factories.TileAnimation.STOP);
            }

            // The signal carries the description text of the STOP value plus a null second
            // argument, so listeners for wild animations stop as well.
            _signalBus.Fire(new WildAnimationSignal(Enumeration.GetEnumDescription(Raltero.Slots.Tiles.Factories.TileAnimation.STOP), null));
        }
    }
}
