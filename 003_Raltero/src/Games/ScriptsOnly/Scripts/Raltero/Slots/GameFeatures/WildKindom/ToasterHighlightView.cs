/*
 * MonoBehaviour that shows a win message and highlights the winning symbol's icon outside free
 * spins. Injection registers it with the toaster presenter. OnEnable finds the scene's
 * PlaceHolderContainer and rebuilds the symbol-to-sprite lookup. Show returns early during
 * autospin and whenever the current state is free spins and the next state is free spins or base
 * game. Otherwise it hides the toaster, sets the icon slot by the number of columns the win spans,
 * and chooses the message format by the number of ways.
 */
using System.Collections.Generic;
using Raltero.Slots.Animation.AnimatedViews;
using Raltero.Slots.GameFeatures.Autoplay;
using Raltero.Slots.GameFeatures.Popups.Scripts;
using Raltero.Slots.GameStates;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Settings.Controllers;
using Raltero.Slots.Settings.Models;
using Raltero.Slots.Settings.Presenter;
using Raltero.Slots.Utils;
using UnityEngine;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    public class ToasterHighlightView : MonoBehaviour
    {
        private IAutoSpinModel _iAutoSpinModel;
        private ISpinDataProvider _iSpinDataProvider;
        public string massage_id = "Default";
        public List<SymbolSprite> _iconImageNameList = new List<SymbolSprite>();
        private Dictionary<string, Sprite> _symbolImagePair = new Dictionary<string, Sprite>();
        private IMessageDisplayExecutor _messageDisplayExecutor;
        private PlaceHolderContainer _placeHolderContainer;
        /// <summary>
        /// The ways format receives the ways count as {0} and the formatted win as {1}; the
        /// non-ways format receives only the formatted win as {0}.
        /// </summary>
        [SerializeField] private string winMessageFormat;
        [SerializeField] private string winNonWaysMessageFormat;

        [Inject]
        private void Init(IAutoSpinModel iAutoSpinModel, ISpinDataProvider iSpinDataProvider, IMessageDisplayExecutor messageDisplayExecutor, IToasterHighlightPresenter toasterHighlightPresenter)
        {
            _iAutoSpinModel = iAutoSpinModel;
            _iSpinDataProvider = iSpinDataProvider;
            _messageDisplayExecutor = messageDisplayExecutor;
            toasterHighlightPresenter.View = this;
        }
        
        public void Show(WinLineVO winLineVO)
        {
            if (_iAutoSpinModel.IsAutoSpins || IsFreeSpin() || IsNextRoundExitFreeSpins())
            {
                return;
            }
            
            // Hides the toaster before the icon and message are set; Hide shows it again.
            _placeHolderContainer.HideToaster(true);
            HighlightIcon(CalculateFreq(winLineVO), winLineVO.SymbolID);

            var noOfWays = CalculateWays(winLineVO);
            
            // One way uses the shorter non-ways format.
            if (noOfWays > 1)
            {
                _messageDisplayExecutor.Show(
                string.Format(winMessageFormat, noOfWays,FormattingTools.FormatCoins(winLineVO.WinValue)), massage_id);
            }
            else
            {
                _messageDisplayExecutor.Show(
                    string.Format(winNonWaysMessageFormat, FormattingTools.FormatCoins(winLineVO.WinValue)), massage_id);
            }
        }
        
        public void Hide()
        {
            _messageDisplayExecutor.Clear(massage_id);
            _placeHolderContainer.HideToaster(false);
        }

        private void HighlightIcon(int noOfSymbol, string winningSymbol)
        {
            if (GetImageSprite(winningSymbol) != null)
            {
                _placeHolderContainer.SetImage(noOfSymbol, GetImageSprite(winningSymbol));
            }
        }

        private void FillDictionaryForSymbolImage()
        {
            // Cleared first because OnEnable can run many times. Duplicate keys in
            // _iconImageNameList make Add throw.
            _symbolImagePair.Clear();
            foreach (var symbol in _iconImageNameList)
            {
                _symbolImagePair.Add(symbol.key, symbol.sprite);
            }
        }

        private Sprite GetImageSprite(string symbolID)
        {
            // Returns null for an empty ID, an empty lookup or an unknown symbol, so HighlightIcon
            // then leaves the icon unchanged.
            if (string.IsNullOrEmpty(symbolID) || _symbolImagePair == null || _symbolImagePair.Count <= 0)
            {
                return null;
            }

            if (!_symbolImagePair.ContainsKey(symbolID))
            {
                return null;
            }

            return _symbolImagePair[symbolID];
        }
        
        private bool IsFreeSpin()
        {
            // True only while staying in free spins, meaning the current and next states are both
            // FREESPINS.
            if (GameModeEnum.FREESPINS.ToString() == _iSpinDataProvider.GameState)
            {
                return GameModeEnum.FREESPINS.ToString() == _iSpinDataProvider.NextGameState;
            }
            return false;
        }
        
        private bool IsNextRoundExitFreeSpins()
        {
            // Covers the last free-spin round, where the next state returns to BASEGAME.
            if (_iSpinDataProvider.GameState == GameModeEnum.FREESPINS.ToString())
            {
                return GameModeEnum.BASEGAME.ToString() == _iSpinDataProvider.NextGameState;
            }
            return false;
        }

        /// <summary>
        /// Counts column changes in coordinate order, starting from column 0 with a count of 1.
        /// Example: x values 0,0,1,2 give 3. Coordinates need to be grouped by column for the count
        /// to equal the columns spanned.
        /// </summary>
        private int CalculateFreq(WinLineVO winLineVO)
        {
            var freq = 1;
            var column = 0;
            foreach (var vector2 in winLineVO.WinCoordinates)
            {
                if (vector2.x != column)
                {
                    column = (int) vector2.x;
                    freq++;
                }
            }
            return freq;
        }
        
        /// <summary>
        /// Multiplies together the number of positions in each column. A column's count is applied
        /// when the next column starts, and the final column's count is applied at the last
        /// coordinate. Example: x values 0,0,1,2,2 give 2 × 1 × 2 = 4.
        /// </summary>
        private int CalculateWays(WinLineVO winLineVO)
        {
            var freq = 1;
            var column = 0;
            var dublicateCountInColumn = 0;
            var coordinates = winLineVO.WinCoordinates;
            for (var index = 0; index < coordinates.Length; index++)
            {
                var vector2 = coordinates[index];
                if (vector2.x == column)
                {
                    dublicateCountInColumn++;
                    // Without this, the count of the last column would never be multiplied in,
                    // since no later column change triggers it.
                    if (index == coordinates.Length - 1)
                    {
                        freq *= dublicateCountInColumn;
                    }
                }
                else
                {
                    column = (int) vector2.x;
                    freq *=  dublicateCountInColumn;
                    dublicateCountInColumn = 1;
                }
            }
            return freq;
        }
        
        private void OnEnable()
        {
            // Looked up on every enable, so the container must already be in the scene when this
            // view is enabled.
            _placeHolderContainer = FindObjectOfType<PlaceHolderContainer>();
            FillDictionaryForSymbolImage();
        }
    }
    
    /// <summary>
    /// Inspector pair mapping a symbol ID to its icon sprite; keys must be unique for the lookup
    /// built in FillDictionaryForSymbolImage.
    /// </summary>
    [System.Serializable]
    public class SymbolSprite
    {
        public string key;
        public Sprite sprite;
    }
}
