/*
 * Win message presenter that, for each shown win line, copies the winning symbols' sprites into a
 * placeholder container and posts a formatted message to the message display. It caches the latest
 * spin result from a signal, looks up tiles by the win line's coordinates and maps symbol ids to
 * sprites from a serialized list. On the first tile of a line it also shows or hides the toaster
 * and win meter depending on autoplay and the win tier. The message counts ways from the
 * coordinates and picks the ways or non-ways format.
 */
namespace Raltero.Slots.StarsAndSevens
{
	using System;
	using System.Collections.Generic;
	using Belvinia.Slots.StarsAndSevens;
	using Raltero.Slots.GameStates;
	using Raltero.Slots.GameStates.SerializableConfig;
	using Raltero.Slots.MessageDisplay;
	using Raltero.Slots.Reels.Models;
	using Raltero.Slots.Services.Providers;
	using Raltero.Slots.Services.SpinService.Data;
	using Raltero.Slots.Services.SpinService.Signals;
	using Raltero.Slots.WinPresentation.Features.WinLines;
	using Raltero.Slots.WinTiersSystem;
	using Sequences;
	using Tiles;
	using UnityEngine;
	using UnityEngine.UI;
	using Zenject;
	using TMPro;
	using Raltero.Slots.Utils;
    using Raltero.Slots.GameFeatures.Autoplay;
    using System.Timers;

    public class ToasterHighlightView : MonoBehaviour, IWinMessagePresenter
	{
		/// <summary>
		/// Channel id used for both Show and Clear on the message display executor.
		/// </summary>
		public string massage_id = "Default";
		public List<SymbolSprite> _iconImageNameList;
		/// <summary>
		/// Built once in Init from _iconImageNameList; a duplicate key makes Dictionary.Add throw.
		/// </summary>
		private Dictionary<string, Sprite> _SymbolImagePair;
		private List<ITileView> tileList = new List<ITileView>();
		public PlaceHolderContainer _placeHolderContainer;
		/// <summary>
		/// Latest result from the spin-result signal, read for the total win shown during
		/// autospins.
		/// </summary>
		private SpinResultVO currentSpinResult;
		private IMessageDisplayExecutor _messageDisplayExecutor;
        private readonly CoinFormat coinFormat = Utils.CoinFormat.Commas;
        private IAutoSpinModel _iAutoSpinModel;
        private ISpinDataProvider _iSpinDataProvider;
        private IVisibleStoppedTilesModel visibleStoppedTilesModel;
		public GameObject toasterParentObj;
        public GameObject winMeterObj;
		[SerializeField]
		private String winMessageFormat;
        [SerializeField]
        private String winNonWaysMessageFormat;
        public TMP_Text winText;
		private IWinDataProvider winDataProvider;

        enum IsAutoSpinLocalCheck
        {
            NO,
            YES
        };

        private WinTiersModel _winTiersModel;
        /// <summary>
        /// Records that the previous first-tile highlight ran during autospins, so the first
        /// highlight outside autospins afterwards leaves the toaster hidden once; the next one
        /// shows it.
        /// </summary>
        private IsAutoSpinLocalCheck isAutoSpinLocalCheck;
		private WinTiers winTier;

		[Inject]
		public void Init(IMessageDisplayExecutor messageDisplayExecutor, IWinDataProvider _winDataProvider, WinTiersModel winTiersModel, IAutoSpinModel iAutoSpinModel,
			ISpinDataProvider iSpinDataProvider, IVisibleStoppedTilesModel visibleStoppedTilesModel, SpinResultReceivedSignal spinResultReceivedSignal)
		{
            this.visibleStoppedTilesModel = visibleStoppedTilesModel;
            winDataProvider = _winDataProvider;
            _winTiersModel = winTiersModel;
            _messageDisplayExecutor = messageDisplayExecutor;
            // Looked up in the scene now, and again on demand by getPlaceHolderContainer while
            // still not found.
            _placeHolderContainer = FindObjectOfType<PlaceHolderContainer>();
            _iAutoSpinModel = iAutoSpinModel;
            _iSpinDataProvider = iSpinDataProvider;
            // Runs at injection time, so the sprite list must already be serialized by then; later
            // edits to it are not picked up.
            FillDictionaryForSymbolImage();
            spinResultReceivedSignal.Event += OnSpinResultReceived;
        }

		/// <summary>
		/// Returns the cached container or searches the scene again; it can still return null,
		/// which every caller checks.
		/// </summary>
		private PlaceHolderContainer getPlaceHolderContainer()
		{
			if (_placeHolderContainer != null)
			{
				return _placeHolderContainer;
			}
			else
			{
				return _placeHolderContainer = FindObjectOfType<PlaceHolderContainer>();
			}
		}


		public void OnSpinResultReceived(SpinResultVO spinResultVO)
		{
			currentSpinResult = spinResultVO;

		}

		private void HighlightIcon(int noOfSymbol, string winningSymbol)
		{
			if (GetImageSprite(winningSymbol) != null && getPlaceHolderContainer() != null)
			{
				getPlaceHolderContainer().SetImage(noOfSymbol, GetImageSprite(winningSymbol));

			}
		}

		private void HighlightIcon(string winningSymbol, int index)
		{
			// Autoplay and toaster handling runs only for the first tile of a win line.
			if (index == 0)
			{
                if (_iAutoSpinModel.IsAutoSpins)
                {
                    isAutoSpinLocalCheck = IsAutoSpinLocalCheck.YES;
                    // currentSpinResult must already have arrived from the signal, or reading
                    // WinData fails.
                    winText.text = Utils.FormattingTools.FormatCoins(currentSpinResult.WinData.TotalWin, coinFormat);
                    winTier = _winTiersModel.GetTierForWin(winDataProvider.GetWinAsMultipleOfBet());
                    // Only the MediumWin1 tier turns the win meter on; this method never turns it
                    // off.
                    if (winTier == WinTiers.MediumWin1)
                    {
                        winMeterObj.SetActive(true);
                    }
                    toasterParentObj.SetActive(false);
                }
                else
                {
                    if (isAutoSpinLocalCheck == IsAutoSpinLocalCheck.YES)
                    {
                        isAutoSpinLocalCheck = IsAutoSpinLocalCheck.NO;
                    }
                    else
                    {
                        toasterParentObj.SetActive(true);
                    }

                }
			}
			// An unknown symbol id or a missing container leaves that slot unchanged.
			if (GetImageSprite(winningSymbol) != null && getPlaceHolderContainer() != null)
			{
				getPlaceHolderContainer().SetImage(GetImageSprite(winningSymbol), index);
			}
		}

		private void FillDictionaryForSymbolImage()
		{
			_SymbolImagePair = new Dictionary<string, Sprite>();
			if (_iconImageNameList != null && _iconImageNameList.Count > 0)
			{
				foreach (SymbolSprite symbolSprite in _iconImageNameList)
				{
					_SymbolImagePair.Add(symbolSprite.key, symbolSprite.sprite);
				}
			}
		}

		private Sprite GetImageSprite(string symbolID)
		{
			if (_SymbolImagePair != null && _SymbolImagePair.Count > 0 && _SymbolImagePair.ContainsKey(symbolID))
			{
				return _SymbolImagePair[symbolID];
			}
			return null;
		}
		
		/// <summary>
		/// Each tile's position in the returned list becomes its placeholder slot index.
		/// </summary>
		public void GetSpritesBasedOnCoordinates(WinLineVO winLine)
		{
			tileList = visibleStoppedTilesModel.GetTilesForCoords(winLine.WinCoordinates);
			for (int i = 0; i < tileList.Count; i++)
            {
                HighlightIcon(tileList[i].SymbolId, i);
            }
        }
		/// <summary>
		/// Icons are set before the container's HideToaster is called with true; Hide calls it with
		/// false.
		/// </summary>
		public void Show(WinLineVO winLineVO)
		{
            GetSpritesBasedOnCoordinates(winLineVO);
			if (getPlaceHolderContainer() != null)
			{
				getPlaceHolderContainer().HideToaster(true);
			}
            // Above one way, winMessageFormat gets the way count as {0} and the formatted win as
            // {1}; otherwise winNonWaysMessageFormat gets the win as {0}.
            int wins = calculateWays(winLineVO);
            if (wins > 1)
            {
			    _messageDisplayExecutor.Show(string.Format(winMessageFormat, wins, FormattingTools.FormatCoins(winLineVO.WinValue)), massage_id);
            }
            else
            {
                _messageDisplayExecutor.Show(string.Format(winNonWaysMessageFormat, FormattingTools.FormatCoins(winLineVO.WinValue)), massage_id);
            }
		}
		/// <summary>
		/// True only when both the current and the next game state equal the FREESPINS name.
		/// </summary>
		public bool IsFreeSpin()
		{

			if (GameModeEnum.FREESPINS.ToString() == _iSpinDataProvider.GameState)
			{
				if (GameModeEnum.FREESPINS.ToString() == _iSpinDataProvider.NextGameState)
				{
					
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// True when the current state is FREESPINS and the next is BASEGAME.
		/// </summary>
		public bool isNextRoundExitFreespins()
		{
			if (_iSpinDataProvider.GameState == GameModeEnum.FREESPINS.ToString())
			{
				if( GameModeEnum.BASEGAME.ToString() == _iSpinDataProvider.NextGameState)
				{
					return true;
				}
			}
			return false;
		}
		private int calculateFreq(WinLineVO winLineVO)
		{
			int freq = 1;
			int row = 0;
			Vector2[] win_coordinates = winLineVO.WinCoordinates;
			for (int i = 0; i < win_coordinates.Length; i++)
			{
				if (win_coordinates[i].x != row)
				{
					row = (int)win_coordinates[i].x;
					freq = freq + 1;
				}
			}
			return freq;
		}
        /// <summary>
        /// Multiplies the sizes of consecutive coordinate groups sharing x. For x values 0,0,1,2,2
        /// the groups are 2, 1 and 2, giving 4. An empty array gives 1, and a first x other than 0
        /// multiplies in the initial prev of 0, giving 0.
        /// </summary>
        private int calculateWays(WinLineVO winLineVO)
        {
            Vector2[] win_coordinates = winLineVO.WinCoordinates;
            int row = 0;
            int prev = 0;
            int res = 1;
            for (int i = 0; i < win_coordinates.Length; i++)
            {
                if (win_coordinates[i].x == row)
                {
                    prev = prev + 1;
                    // The last group is never closed by a change of x, so it is multiplied here.
                    if (i == win_coordinates.Length - 1)
                    {
                        res = res * prev;
                    }
                }
                else
                {
                    row = (int)win_coordinates[i].x;
                    res = res * prev;
                    prev = 1;
                }
            }
            return res;
        }
		/// <summary>
		/// Clears this presenter's message channel and calls HideToaster(false) when a container
		/// exists.
		/// </summary>
		public void Hide()
		{
			_messageDisplayExecutor.Clear(massage_id);
			if (getPlaceHolderContainer() != null)
			{
				getPlaceHolderContainer().HideToaster(false);
			}

		}
	}
}
