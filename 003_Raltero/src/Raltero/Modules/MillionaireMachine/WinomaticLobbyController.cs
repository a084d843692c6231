/*
 * Drives the lobby station for the machine. CheckStatus runs on Start and sets visibility, the
 * lock animation and the sign text from the service state, the "mmUnlocked" first-time flag, the
 * tries left and the jackpot state. A button press shows a locked notice, offers a free medallion,
 * or runs the first unlock. Otherwise it closes the iris and loads the machine bundle, invoking
 * _goToMM on success.
 */
using System.Collections;
using Frame.AssetLoading;
using Frame.Progressions;
using Frame.ScreenManagement;
using Raltero.Modules.Analytics;
using Raltero.Modules.FreeMedallions;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.HostNotifications;
using Raltero.Modules.UI.Iris;
using Raltero.Services.ProgressiveJackpot;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Raltero.Modules.MillionaireMachine {
	public class WinomaticLobbyController : MonoBehaviour {
		[SerializeField] string _lockTrigger = "lock";
		[SerializeField] string _unlockTrigger = "unlock";
		[SerializeField] string _unlockAtLevelText = "Unlock at Level ";
		[SerializeField] string _tapToUnlockText = "Tap to Unlock";
		[SerializeField] string _justUnlockedText = "Unlocked!";
		[SerializeField] string _readyText = "Ready";
		[SerializeField] ProgressiveJackpotDisplayView _jackpotDisplay;
		[SerializeField] TMP_Text _signText;
		[SerializeField] GameObject[] _objectsToShow;
		[SerializeField] GameObject[] _objectsToHide;
		[SerializeField] Animator _stationAnimator;
		[SerializeField] UnityEvent _goToMM;
		[SerializeField] UnityEvent _onUnlockMM;

		[SerializeField] string MedallionReady;
		[SerializeField] string ComeBackLater;
		[SerializeField] string HostKeyMMLocked = "mm_locked";
		[SerializeField] string HostKeyMMUnlocked = "mm_unlocked";

		/// <summary>
		/// Default unlock level, replaced in Init when the progression map gives a positive level.
		/// </summary>
		int _machineUnlockLevel = 5;

		[Header( "Dashboard Connection" )]
		[SerializeField] Animator _dashboardAnimator;
		[SerializeField] float _irisTime;
		[SerializeField] string _mmBundle;
		[SerializeField] string _cameraMMTrigger;
		[SerializeField] string _centerCameraTrigger;

		IMillionaireMachineService _mmService;
		IProgressionMapsModel _progressionMap;
		SignalBus _signalBus;
		IGrandUser _user;
		IHostNotificationsService _notificationsService;
		IUIIrisService _iris;
		IAssetLoadingService _assetsService;
		IPopupService _popupService;
		IMillionaireMachineModel _mmModel;
		IFreeMedallionsService _freeMedallionsService;

		[Inject]
		void Init(IMillionaireMachineService mmService, IProgressionMapsModel progressionMap, SignalBus signalBus, ProgressionsConfig progressionConfig, IGrandUser user, IHostNotificationsService notificationsService, IUIIrisService iris, IAssetLoadingService assetsService, IPopupService popupService, IMillionaireMachineModel mmModel, IFreeMedallionsService freeMedallionsService) {
			_mmService = mmService;
			_progressionMap = progressionMap;
			_signalBus = signalBus;
			_user = user;
			_notificationsService = notificationsService;
			_iris = iris;
			_assetsService = assetsService;
			_popupService = popupService;
			_mmModel = mmModel;
			_freeMedallionsService = freeMedallionsService;

			// If the default map lists the machine SKU at, say, level 12, the locked sign later
			// reads "Unlock at Level 12". A level of 0 or less keeps the default of 5.
			ProgressionMap map = _progressionMap.GetMap( progressionConfig.DefaultId );
			if ( map != null ) {
				int level = map.GetLevel( _mmService.MachineSku );
				if ( level > 0 ) {
					_machineUnlockLevel = level;
				}
			}
		}

		void Start() {
			CheckStatus();
		}

		public void OnWinomaticButtonPressed() {
			if ( !_mmService.MachineIsInInventory ) {
				ShowLockedNotification();
				return;
			}

			// A player with no tries left and a machine level of 1 or more gets the free medallion
			// notification instead of entering, but only when one is available. Otherwise the flow
			// falls through to CheckTutorial.
			if ( _mmService.NumberOfTriesLeft == 0 && _mmModel.MachineLevel >= 1 && IsTutorialCompleted() ) {
				string name;
				if ( _freeMedallionsService.AnyFreeMedallionAvailable( out name ) ) {
					_freeMedallionsService.ShowNotification( false, name );
					return;
				}
			}

			CheckTutorial();
		}

		void ShowLockedNotification() {
			_dashboardAnimator.SetTrigger( _cameraMMTrigger );
			// The camera returns to center only when the notification's close callback runs.
			_notificationsService.ShowNotification( HostKeyMMLocked, HostNotificationType.MillionaireMachine, null, () => {
				_dashboardAnimator.SetTrigger( _centerCameraTrigger );
			});
		}

		public void CheckStatus() {
			// Null entries in either array are skipped.
			foreach ( GameObject show in _objectsToShow ) {
				if ( show != null ) show.SetActive( _mmService.IsActive );
			}

			foreach ( GameObject hide in _objectsToHide ) {
				if ( hide != null ) hide.SetActive( !_mmService.IsActive );
			}

			if ( _mmService.IsActive ) {
				if ( _mmService.MachineIsInInventory ) {
					// Destroy on _jackpotDisplay removes that component, not its GameObject. An
					// owned but not yet unlocked machine shows the lock state and returns early.
					if ( !IsTutorialCompleted() ) {
						Destroy( _jackpotDisplay );
						_stationAnimator.SetTrigger( _lockTrigger );
						_signText.text = _tapToUnlockText;
						return;
					} else if ( _mmService.NumberOfTriesLeft == 0 && _mmModel.MachineLevel >= 1 ) {
						Destroy( _jackpotDisplay );

						string name;
						if ( _freeMedallionsService.AnyFreeMedallionAvailable( out name ) ) {
							_signText.text = MedallionReady;
						} else {
							_signText.text = ComeBackLater;
						}
					}

					if ( !_mmService.JackpotIsEnabled ) {
						Destroy( _jackpotDisplay );
						_signText.text = _readyText;
					}
				} else {
					// A machine that is not in the inventory shows a text such as "Unlock at Level
					// 5".
					Destroy( _jackpotDisplay );
					_stationAnimator.SetTrigger( _lockTrigger );
					_signText.text = _unlockAtLevelText + _machineUnlockLevel;
				}
			}
		}

		void CheckTutorial() {
			// The first press on an owned machine plays the unlock animation and then runs the
			// tutorial.
			if ( !IsTutorialCompleted() ) {
				if ( _stationAnimator != null ) _stationAnimator.SetTrigger( _unlockTrigger );

				if ( _signText != null ) _signText.text = _justUnlockedText;

				DoTutorial();
			} else {
				StartCoroutine( ApproachMMAndGo() );
			}
		}

		bool IsTutorialCompleted() {
			return _user.IsFTUEComplete( "mmUnlocked" );
		}

		void DoTutorial() {
			// The FTUE flag is set only after the notification closes, so closing it is what lets
			// later presses skip straight to ApproachMMAndGo.
			_user.UnlockMachine( _mmService.MachineSku );
			_notificationsService.ShowNotification( HostKeyMMUnlocked, HostNotificationType.FTUE, null, () => {
				_user.CompleteFTUE( "mmUnlocked" );
				StartCoroutine( ApproachMMAndGo() );
			});
		}

		IEnumerator ApproachMMAndGo() {
			// The wait covers the iris closing plus half a second, so the bundle loads behind a
			// closed iris.
			_signalBus.Fire( new MMTriggerSignal() );

			_dashboardAnimator.SetTrigger( _cameraMMTrigger );
			_iris.Close( _irisTime );
			yield return new WaitForSeconds( _irisTime + .5f );
			_assetsService.LoadBundle( _mmBundle, () => {
				_goToMM?.Invoke();
			}, s => {
				_iris.Open( _irisTime );
				_assetsService.UnloadBundle( _mmBundle, false );
				_popupService.ShowMessageDialog( "Oops", "We couldn't load the Millionaire Machine. Please, try again later.", "OK", null, null, false, false, true, () => {
					_dashboardAnimator.SetTrigger( _centerCameraTrigger );
				});
			});
		}

		void TriggerUnlockFX() {
			_onUnlockMM?.Invoke();
		}
	}
}
