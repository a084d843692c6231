/*
 * Displays the end-of-round result (header, coin text, a random tip and the share toggle), filled
 * from the GameOverDialogVO cast in OnLoad. The continue button stays hidden until the mediator
 * calls ShowContinueButton(true). The panel's position is saved at init and restored on unload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LTRichText;

namespace com.norvedor.videobingo
{
	public class GameOverOnMenuDialogView : DialogSceneView
	{
		//Internal View Items
		public Text _TxtHeader;
		public Text _TxtCoins;
		public Text _TxtTips;
		public Button _BtnContinue;

		public Vector3 resetPosition;
		public GameObject coinObj;
		public RectTransform coinAnimStartMarker;

		public Toggle BtnShare;

		public GameOverDialogVO dialogVO;

		public PayoutsPanelView payoutsView;

		public FreeRoundEndFTUEView freeRoundCompleteView;

		/// <summary>
		/// SetRandomTipText picks tips from these lists at random; the second list can only be
		/// chosen while the metagame is active.
		/// </summary>
		public List<string> _BasicTips = new List<string>{"Five daubs in any direction earns a BINGO!", "More cards gives you more chances to win!",
		"Caller Speed can slow down or speed up your game!", "Double or Triple Bingo cards earn WAY more tokens!","Win up to 12 BINGOs per card!",
		"You can buy Extra Balls up to 3 times!","Buying Extra Balls leads to more daubs and more BINGOs!", "Wild Balls let you daub ANY spot!"};
		public List<string> _TLCTips = new List<string>{"Collect Pumpkins to squash Zombies!","Earn a squash streak and for a huge Token reward!",
		"You can keep squashing Zombies after you’ve filled the ‘Zombies Squashed’ Meter!","The Combustible Zombie will daub two spots on EVERY card!","The Lollipop guarantees a daub!",
		"Different types of Zombies will move and act differently.","Each kind of Zombie gives out different Token rewards."};
		public bool isMetaGameActive { set; get; }

		public bool ChangeHeader = false;

		/// <summary>
		/// Any exception here is logged, and the finally block still runs base.Cleanup.
		/// </summary>
		public override void Cleanup()
		{
			try
			{
				Destroy(_TxtHeader);
				Destroy(_TxtCoins);
				Destroy(_TxtTips);
				Destroy(_BtnContinue);
				Destroy(payoutsView);
				Destroy(freeRoundCompleteView);

				_BtnContinue = null;
				coinObj = null;
				BtnShare = null;
				payoutsView = null;
				freeRoundCompleteView = null;
			}
			catch (Exception e)
			{
				VBLog.LogHandledException(new LogException("[GameOverOnMenuDialogView]: Cleanup: Error", e));
			}
			finally
			{
				base.Cleanup();
			}
		}

		public override bool InitView()
		{
			base.InitView();

			resetPosition = transform.position;
			// Outside WebGL the share toggle is hidden at init, and OnLoad sets it again for each
			// result.
			if (ConfigModel.DeviceType != ConfigModel.ENUM_DEVICE_TYPE.WEBGL)
			{
				BtnShare.gameObject.SetActive(false);
			}
			return true;
		}

		public override void OnLoad()
		{
			base.OnLoad();
			dialogVO = (GameOverDialogVO)vo;

			if(ChangeHeader)
			{
				_TxtHeader.text = dialogVO.Header;
			}

			_TxtCoins.text = dialogVO.Info;
			_TxtTips.text = SetRandomTipText();
			
			bool showShare = false;
			// Share is offered only on WebGL, and only when the round paid more than zero coins.
			if (ConfigModel.DeviceType == ConfigModel.ENUM_DEVICE_TYPE.WEBGL && dialogVO.CoinBalance > 0)
			{
				showShare = true;
			}
			BtnShare.gameObject.SetActive(showShare);
			ShowContinueButton(false);
		}

		public override void OnUnload()
		{
			base.OnUnload();
			transform.position = resetPosition;
		}

		public void ShowContinueButton(bool show)
		{
			// Only a winner's button is changed, so for a loss this call leaves the button in
			// whatever state it already has.
			if(dialogVO.IsWinner)
			{
				_BtnContinue.gameObject.SetActive(show);
			}
		}

		private string SetRandomTipText()
		{
			if(isMetaGameActive)
			{
				// The int overload of Random.Range excludes its maximum, so this yields −1 or 0
				// and each list is chosen about half the time.
				float chanceSpin = UnityEngine.Random.Range(-1,1);
				if(chanceSpin >= 0.0f)
				{
					return _TLCTips[UnityEngine.Random.Range(0,_TLCTips.Count)];
				}
				else
				{
					return _BasicTips[UnityEngine.Random.Range(0,_BasicTips.Count)];
				}
			} else {
				return _BasicTips[UnityEngine.Random.Range(0,_BasicTips.Count)];
			}
		}
	}
}
