/*
 * Extends the base user service so that changes on the shared GrandUser are sent through the
 * authentication service's profile update. Each unlocked-machine, played-machine or new-FTUE event
 * sends that attribute's whole current list. On failure, one 60-second retry timer is started with
 * that update. Success for the same attribute, or the start of a logout, cancels the timer. Only
 * one retry is pending at a time, so a failure while a timer runs is not queued.
 */
using System;
using Frame.Authentication;
using Frame.Balance;
using Frame.Device;
using Frame.Legal;
using Frame.ScreenManagement;
using Frame.AssetLoading;
using System.Collections.Generic;
using UniRx;
using Zenject;

namespace Raltero.Modules.GrandUsers
{
    public class GrandUserService : UserService
    {
        private IAuthenticationService _authenticationService;
        private IGrandUser _grandUser;
        private IDisposable _profileUpdaterTimer;
        private Dictionary<string, object> _pendingProfileUpdate;
        /// <summary>
        /// In seconds; StartProfileUpdater converts it to a TimeSpan.
        /// </summary>
        private const float _updateProfileRetryTime = 60f;

        public GrandUserService(IUserModel userModel, IAuthenticationService userService, ILegalService legalService,
            IScreenManager screenManager, IPopupService popupService, INativeInterface nativeInterface,
            IBalanceService balanceService, IImageLoadingService imageLoadingService, SignalBus bus,
            IAuthenticationService authenticationService, IGrandUser grandUser,
            LogoutPopupTexts logoutPopupTexts, AllowedAutologins allowedAutologins)
            : base(
                userModel,
                userService,
                legalService,
                screenManager,
                popupService,
                nativeInterface,
                balanceService,
                imageLoadingService,
                bus,
                logoutPopupTexts,
                allowedAutologins
            )
        {
            _authenticationService = authenticationService;
            _grandUser = grandUser;
            _grandUser.MachineUnlockedEvent += UpdateMachines;
            _grandUser.MachinePlayedFirstTimeEvent += UpdatePlayedMachines;
            _grandUser.FTUEUpdatedEvent += UpdateFTUE;
            _grandUser.FTUEsRestartedEvent += OverrideFTUES;
            // A pending retry is cancelled when a logout begins, so it does not fire afterwards.
            LogoutStarted += StopProfileUpdater;
        }

        private void UpdateMachines(string machineSku)
        {
            Dictionary<string, object> profileUpdate = new Dictionary<string, object>();
            // GrandUser writes the attribute into Profile before raising the event, so this check
            // passes for updates raised by its mutators.
            if (_grandUser.Profile.ContainsKey(GrandUser.Attributes.UnlockedMachines))
            {
                // The whole stored list is sent, not just the new sku.
                profileUpdate.Add(GrandUser.Attributes.UnlockedMachines,
                    _grandUser.Profile[GrandUser.Attributes.UnlockedMachines]);
                // On success a pending retry for this attribute is cancelled; on failure a retry is scheduled.
                _authenticationService.UpdateProfile(UserModel, profileUpdate,
                    () => StopProfileUpdaterFor(GrandUser.Attributes.UnlockedMachines),
                    () => { StartProfileUpdater(profileUpdate); });
            }
        }

        private void UpdatePlayedMachines(string machineSku)
        {
            Dictionary<string, object> profileUpdate = new Dictionary<string, object>();
            if (_grandUser.Profile.ContainsKey(GrandUser.Attributes.PlayedMachines))
            {
                profileUpdate.Add(GrandUser.Attributes.PlayedMachines,
                    _grandUser.Profile[GrandUser.Attributes.PlayedMachines]);
                _authenticationService.UpdateProfile(UserModel, profileUpdate,
                    () => StopProfileUpdaterFor(GrandUser.Attributes.PlayedMachines),
                    () => { StartProfileUpdater(profileUpdate); });
            }
        }

        private void UpdateFTUE(string ftueKey)
        {
            Dictionary<string, object> profileUpdate = new Dictionary<string, object>();
            string ftueAttribute = GrandUser.Attributes.CompletedFTUEs;
            if (_grandUser.Profile.ContainsKey(ftueAttribute))
            {
                profileUpdate.Add(ftueAttribute, _grandUser.Profile[ftueAttribute]);
                _authenticationService.UpdateProfile(UserModel, profileUpdate,
                    () => StopProfileUpdaterFor(ftueAttribute),
                    () => { StartProfileUpdater(profileUpdate); });
            }
        }

        private void StartProfileUpdater(Dictionary<string, object> profileUpdate)
        {
            // The first failed update wins. For example, if unlockedMachines fails and starts the
            // timer, a later playedMachines failure is not retried.
            if (_profileUpdaterTimer != null)
            {
                return;
            }

            System.TimeSpan updateProfileDelay = System.TimeSpan.FromSeconds(_updateProfileRetryTime);
            _pendingProfileUpdate = profileUpdate;

            _profileUpdaterTimer = Observable.Timer(updateProfileDelay)
                .Subscribe(x =>
                {
                    // The retry tries once: success stops the timer, and the failure callback is
                    // null, so a failed retry schedules nothing further.
                    _authenticationService.UpdateProfile(UserModel, profileUpdate, StopProfileUpdater, null);
                });
        }

        private void StopProfileUpdaterFor(string attribute)
        {
            // Example: with playedMachines pending, a successful unlockedMachines update leaves
            // the timer running, while a successful playedMachines update cancels it.
            if (_pendingProfileUpdate != null && _pendingProfileUpdate.ContainsKey(attribute))
            {
                StopProfileUpdater();
            }
        }

        private void StopProfileUpdater()
        {
            // Disposing the subscription cancels the timer if it has not fired yet.
            _profileUpdaterTimer?.Dispose();
            _profileUpdaterTimer = null;
        }

        private void OverrideFTUES()
        {
        }

        protected override bool ShouldGuestAutologin()
        {
            // Guest autologin is decided by the base class's FirstTimeLegacyUser check, called
            // with false.
            return FirstTimeLegacyUser(false);
        }
    }
}
