/*
 * Adds debug-menu controls for the signed-in account: a QA-tester flag kept both in PlayerPrefs
 * and on the server-side user profile, local GDPR opt-in storage, the SEAM identity values held by
 * the native interface, and scripted account setups for testing auth flows. Services are resolved
 * from the SRFrameUtil container on every use rather than cached. A profile edit first fetches the
 * current user's profile through RetrieveUserProfile, writes it back only when the value differs,
 * and updates the local flag afterwards. Each auth-flow case chains asynchronous callbacks: a
 * fresh guest seed, one or two Gartania user creations, then deletion of the SEAM user with one
 * retry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Frame.Authentication;
using Frame.Debugger;
using Frame.Device;
using Frame.Legal;
using Frame.Logger;
using Raltero.Modules.GrandUsers;
using UnityEngine;

public class CredentialsSROptions : SROptions
{
    private static readonly CredentialsSROptions instance = new CredentialsSROptions();

    /// <summary>
    /// Serves both as the PlayerPrefs key and as the profile dictionary key, so the same name
    /// addresses the flag in both stores.
    /// </summary>
    private const string QaTesterKey = "qaTester";

    /// <summary>
    /// Prepended to the munged guest seed to build the device username sent when a Gartania user is
    /// created.
    /// </summary>
    private const string DeviceUsernamePrefix = "e3glsj97e_";
    /// <summary>
    /// Overwrites the leading characters of the generated seed; see GenerateSeed.
    /// </summary>
    private const string SeedPrefix = "FFFF";

    [RuntimeInitializeOnLoadMethod]
    private static void RegisterOptions()
    {
        SRDebug.Instance.AddOptionContainer(instance);
    }

    [Category("Credentials")]
    [Sort(0)]
    public bool IsQaTester
    {
        // The flag is stored as the text of a bool, and a missing key reads as "false".
        // Boolean.Parse throws if the stored text is anything other than true or false.
        get { return Boolean.Parse(PlayerPrefs.GetString(QaTesterKey, "false")); }
        // Private setter: the local copy changes only inside the profile callbacks below, after
        // the server value is known.
        private set { PlayerPrefs.SetString(QaTesterKey, value.ToString()); }
    }

    [Category("Credentials")]
    [DisplayName("Refresh IsQaTester")]
    [Sort(0)]
    public void RefreshQaTester()
    {
        // The local value mirrors the server, and a profile without the key counts as false. If no
        // profile comes back, the callback never runs and nothing changes.
        RetrieveUserProfile((Dictionary<string, object> profile) =>
        {
            if (!profile.ContainsKey(QaTesterKey))
            {
                IsQaTester = false;
            }
            else
            {
                // The cast expects the profile to hold a boxed bool; any other stored type throws
                // InvalidCastException.
                IsQaTester = (bool)profile[QaTesterKey];
            }
            // Tells the debugger panel to reread the property so the shown value updates.
            OnPropertyChanged("IsQaTester");
        });
    }

    [Category("Credentials")]
    [DisplayName("Set QaTester true")]
    [Sort(1)]
    public void SetQaTesterTrue()
    {
        SetQaTester(true);
    }

    [Category("Credentials")]
    [DisplayName("Set QaTester false")]
    [Sort(2)]
    public void SetQaTesterFalse()
    {
        SetQaTester(false);
    }

    private void RetrieveUserProfile(Action<Dictionary<string, object>> callback)
    {
        // Without a valid session, only an error is logged. The callback never runs, so callers
        // get no signal either way.
        if (!GetAuthenticationService().CurrentSession.IsValid)
        {
            RalteroLog.LogError("You need to log in before calling this method.");
            return;
        }

        // Only the profile of the current SEAM user id is requested. The callback gets the first
        // returned user's profile, and it is skipped entirely when the list is empty.
        var profileOwners = new List<string>() { GetNativeInterface().SEAMUserId };
        GetAuthenticationService().GetUserProfiles<GrandUser>(profileOwners, (List<GrandUser> users) =>
        {
            if (users.Count > 0)
                callback?.Invoke(users[0].Profile);
        });
    }

    private void SetQaTester(bool value)
    {
        RetrieveUserProfile((Dictionary<string, object> profile) =>
        {
            if (!profile.ContainsKey(QaTesterKey))
            {
                // Profile doesn't have the QA Tester attribute set, so set it to the same value as the local one
                profile.Add(QaTesterKey, value);
            }
            else
            {
                // Same unboxing as in RefreshQaTester, so a non-bool stored value throws here too.
                if ((bool)profile[QaTesterKey] == value)
                {
                    //No need to update profile, just store in the device and leave
                    IsQaTester = value;
                    OnPropertyChanged("IsQaTester");
                    RalteroLog.LogWarning($"{nameof(IsQaTester)} already set to {value}.");
                    return;
                }
                profile[QaTesterKey] = value;
            }

            // The whole edited dictionary is sent back. The local flag changes only on success, so
            // a failed write leaves the device value as it was.
            GetAuthenticationService().UpdateProfile(GetUserModel(), profile,
                    () => // On success
                    {
                        IsQaTester = value;
                        OnPropertyChanged("IsQaTester");
                    }, () => // On Error
                    {
                        RalteroLog.LogError($"Failed to set user profile as QA Tester {value}");
                    });
        });
    }

    #region GDPR

    [Category("Credentials")]
    [DisplayName("Delete GDPR Optin")]
    [Sort(3)]
    public void DeleteGDPR()
    {
        // Clears the opt-in and terms state that the legal service keeps on the device.
        SRFrameUtil.GetContainer().Resolve<ILegalService>().RemoveLocalOptInAndTerms();
    }

    [Category("Credentials")]
    [DisplayName("Save GDPR optin as guest")]
    [Sort(4)]
    public void GDPROptinGuest()
    {
        // The guest and FB buttons differ only in which argument receives the current SEAM user
        // id; the other argument is null.
        SRFrameUtil.GetContainer().Resolve<ILegalService>().StoreOptInLocally(null, SEAMUserId);
    }

    [Category("Credentials")]
    [DisplayName("Save GDPR optin as FB")]
    [Sort(5)]
    public void GDPROptinFB()
    {
        SRFrameUtil.GetContainer().Resolve<ILegalService>().StoreOptInLocally(SEAMUserId, null);
    }

    #endregion

    #region SEAM

    [Category("Credentials")]
    [DisplayName("Delete SEAM user on server")]
    [Sort(6)]
    public void DeleteSEAMUser()
    {
        // Menu entry with no callbacks; the private overload does the work.
        DeleteSEAMUser(null, null);
    }

    private void DeleteSEAMUser(Action successCallback, Action errorCallback)
    {
        var userId = SEAMUserId;
        // A null, empty or whitespace id means there is nothing to delete on the server. In that
        // case only the local reset runs, and success is reported at once.
        if (!String.IsNullOrWhiteSpace(userId))
        {
            // On server success, the token and id are cleared, the Facebook flag is dropped and
            // guest mode is re-enabled before the caller's success callback runs. On failure, only
            // errorCallback runs and local state is left untouched.
            GetAuthenticationService().DeleteUser(userId,
                () =>
                {
                    DeleteSEAMSessionToken();
                    DeleteSEAMUserId();
                    SEAMHasFB = false;
                    OnPropertyChanged("SEAMHasFB");
                    EnableGuestMode();
                    OnPropertyChanged("QaTester");
                    successCallback?.Invoke();
                }, errorCallback);

        }
        else
        {
            SEAMHasFB = false;
            OnPropertyChanged("SEAMHasFB");
            EnableGuestMode();
            OnPropertyChanged("QaTester");
            successCallback?.Invoke();
        }
    }

    [Category("Credentials")]
    [Sort(7)]
    public string SEAMSessionToken
    {
		get { return GetNativeInterface().SEAMSessionToken; }
        set
        {
            // The token is written both to the native store and to the current session, so the
            // session picks up the new value immediately.
            GetNativeInterface().SEAMSessionToken = value;
            GetAuthenticationService().CurrentSession.SessionToken = value;
        }
    }

    [Category("Credentials")]
    [DisplayName("Delete SEAM Session Token")]
    [Sort(8)]
    public void DeleteSEAMSessionToken()
    {
        // An empty string, not null, marks the token as deleted, and the setter pushes that value
        // into the session as well.
        SEAMSessionToken = "";
        OnPropertyChanged("SEAMSessionToken");
    }

    [Category("Credentials")]
    [Sort(9)]
    public string SEAMUserId
    {
		get { return GetNativeInterface().SEAMUserId; }
        set { GetNativeInterface().SEAMUserId = value; }
    }

    [Category("Credentials")]
    [DisplayName("Delete SEAM User Id")]
    [Sort(10)]
    public void DeleteSEAMUserId()
    {
        // With the id cleared, the next DeleteSEAMUser call takes its local-only branch.
        SEAMUserId = "";
        OnPropertyChanged("SEAMUserId");
	}

    [Category("Credentials")]
    [Sort(11)]
    public bool SEAMHasFB
    {
		get { return GetNativeInterface().SEAMHasFacebook; }
        set { GetNativeInterface().SEAMHasFacebook = value; }
	}

    [Category("Credentials")]
    [Sort(12)]
    public bool GuestModeEnabled
    {
        get { return GetNativeInterface().GuestModeEnabled; }
        set { GetNativeInterface().GuestModeEnabled = value; }
	}

    [Category("Credentials")]
    [DisplayName("Enable Guest Mode")]
    [Sort(13)]
    public void EnableGuestMode()
    {
		// The switch is delegated to the native interface, then the panel is told GuestModeEnabled
		// may have changed.
		GetNativeInterface().EnableGuestMode();
		OnPropertyChanged("GuestModeEnabled");
	}

    [Category("Credentials")]
    [Sort(14)]
    public string GartaniaGuestSeed
    {
        get { return GetNativeInterface().GuestModeSeed; }
        set { GetNativeInterface().GuestModeSeed = value; }
    }

    [Category("Credentials")]
    [DisplayName("Delete Gartania Guest Seed")]
    [Sort(15)]
    public void DeleteGartaniaGuestSeed()
    {
        // The native interface performs the reset, and the panel is told to reread the seed.
        GetNativeInterface().ResetGuestModeSeed();
        OnPropertyChanged("GartaniaGuestSeed");
    }

    [Category("Credentials")]
    [DisplayName("seam bootstrap completed")]
    [Sort(15)]
    public bool SeamHasBeenBootstrapped
    {
        get { return GetNativeInterface().SeamHasBeenBootstrapped; }
        set { GetNativeInterface().SeamHasBeenBootstrapped = value; }
    }

    #endregion

    #region Auth flow tests

    /// <summary>
    /// Read only by CreateUserOnGartania when a Facebook user is requested. It is checked only for
    /// null or empty, not for its digit count.
    /// </summary>
    [Category("Auth flow tests")]
    [DisplayName("FBId (13-15 digits)")]
    [Sort(0)]
    public string FBId { get; set; }

    [Category("Auth flow tests")]
    [DisplayName("Case 1")]
    [Sort(1)]
    public void AutoLoginGartaniaSeed()
    {
        // Creates a guest-only Gartania user from a new seed, then deletes the SEAM user. If that
        // deletion fails, it is tried once more with no callbacks, so a second failure produces no
        // callback.
        GenerateSeed();
        CreateUserOnGartania(false, false,
        100, new DateTime(2018, 12, 1, 0, 0, 0), new DateTime(2018, 12, 1, 0, 1, 0), 2000000, 20, () =>
            {
                DeleteSEAMUser(null, () =>
                {
                    DeleteSEAMUser();
                });
            });
    }

    [Category("Auth flow tests")]
    [DisplayName("Case 2")]
    [Sort(2)]
    public void AutoLoginGartaniaGuestAndFB()
    {
        // Creates a guest user, then a Facebook user converted from guest. Both share the device
        // username derived from the same seed. After the SEAM user is deleted, the device is
        // marked as Facebook-linked with guest mode off. A failed deletion is retried once and
        // still ends in SetAsFB on success.
        GenerateSeed();
        CreateUserOnGartania(false, false,
        110, new DateTime(2018, 12, 2, 0, 0, 0), new DateTime(2018, 12, 2, 0, 1, 0), 2100000, 21, () =>
        {
            CreateUserOnGartania(true, true, 
            120, new DateTime(2018, 12, 3, 0, 0, 0), new DateTime(2018, 12, 3, 0, 1, 0), 2200000, 22, () =>
            {
                DeleteSEAMUser(() =>
                {
                    SetAsFB();
                }, () =>
                {
                    DeleteSEAMUser(() =>
                    {
                        SetAsFB();
                    }, null);
                });
            });
        });
    }

    [Category("Auth flow tests")]
    [DisplayName("Cases 3&4")]
    [Sort(3)]
    public void ExistingGartaniaGuestAndFBNewDevice()
    {
        // Same guest-then-converted-Facebook setup as Case 2, with other balances and dates. It
        // ends by deleting the guest seed instead of linking Facebook on this device.
        GenerateSeed();
        CreateUserOnGartania(false, false,
        120, new DateTime(2018, 12, 4, 0, 0, 0), new DateTime(2018, 12, 2, 0, 1, 0), 2200000, 22, () =>
        {
            CreateUserOnGartania(true, true,
            120, new DateTime(2018, 12, 5, 0, 0, 0), new DateTime(2018, 12, 3, 0, 1, 0), 2400000, 24, () =>
            {
                DeleteSEAMUser(() =>
                {
                    DeleteGartaniaGuestSeed();
                }, () =>
                {
                    DeleteSEAMUser(() =>
                    {
                        DeleteGartaniaGuestSeed();
                    }, null);
                });
            });
        });
    }

    [Category("Auth flow tests")]
    [DisplayName("Case 5")]
    [Sort(4)]
    public void ExistingGartaniaFBOnlyNewDevice()
    {
        // Here the second user is a Facebook user without guest conversion, and the guest seed is
        // deleted afterwards.
        GenerateSeed();
        CreateUserOnGartania(false, false,
        129.99, new DateTime(2018, 12, 5, 0, 0, 0), new DateTime(2018, 12, 5, 0, 1, 0), 25000, 22, () =>
        {
            CreateUserOnGartania(true, false,
            120, new DateTime(2018, 12, 3, 0, 0, 0), new DateTime(2018, 12, 3, 0, 1, 0), 2200000, 22, () =>
            {
                DeleteSEAMUser(() =>
                {
                    DeleteGartaniaGuestSeed();
                }, () =>
                {
                    DeleteSEAMUser(() =>
                    {
                        DeleteGartaniaGuestSeed();
                    }, null);
                });
            });
        });
    }

    [Category("Auth flow tests")]
    [DisplayName("Cases 6&7")]
    [Sort(5)]
    public void ExistingGartaniaFBAndGuestForUpgradeNewDevice()
    {
        // Same chain as Cases 3&4, with a different btd and balance for each of the two users.
        GenerateSeed();
        CreateUserOnGartania(false, false,
        129.99, new DateTime(2018, 12, 5, 0, 0, 0), new DateTime(2018, 12, 5, 0, 1, 0), 2200000, 22, () =>
        {
            CreateUserOnGartania(true, true,
            20, new DateTime(2018, 12, 6, 0, 0, 0), new DateTime(2018, 12, 6, 0, 1, 0), 2200500, 22, () =>
            {
                DeleteSEAMUser(() =>
                {
                    DeleteGartaniaGuestSeed();
                }, () =>
                {
                    DeleteSEAMUser(() =>
                    {
                        DeleteGartaniaGuestSeed();
                    }, null);
                });
            });
        });
    }

    private void SetAsFB()
    {
        // Both values are written to the native interface before the panel is notified of each
        // one.
        SEAMHasFB = true;
        GuestModeEnabled = false;
        OnPropertyChanged("SEAMHasFB");
        OnPropertyChanged("GuestModeEnabled");
    }

    /// <summary>
    /// Builds a request body holding the dates, token balance, btd and a device username derived
    /// from the current guest seed. The Facebook id and conversion flag are added only for Facebook
    /// users. The body is then posted, and SEAMTools.ProcessResult decides whether the success or
    /// the error callback runs.
    /// </summary>
    private void CreateUserOnGartania(bool facebook, bool guestConversion, double btd, DateTime creationDate, DateTime firstPaymentDate, long tokenBalance, long medallionBalance, Action successCallback = null, Action errorCallback = null)
    {
        var userData = new Dictionary<string, System.Object>();
        var deviceUserName = string.Empty;

        // Converting to UTC before the "o" format gives round-trip ISO 8601 text ending in Z. A
        // DateTime built without a Kind is Unspecified, and ToUniversalTime treats it as local
        // time, so the instant sent depends on the device time zone.
        userData.Add("creationDate", creationDate.ToUniversalTime().ToString("o"));
        userData.Add("firstPaymentDate", firstPaymentDate.ToUniversalTime().ToString("o"));
        userData.Add("tokenBalance", tokenBalance);
        userData.Add("btd", btd);

        // Derived from GartaniaGuestSeed, so GenerateSeed must run first to get a new user.
        deviceUserName = GetDeviceUsername();
        userData.Add("deviceUserName", deviceUserName);

        if (facebook)
        {
            // A missing FBId stops the method before any request is sent. Neither callback fires,
            // so a chained test case stops silently.
            if (string.IsNullOrEmpty(FBId))
            {
                RalteroLog.LogError("FBId needed for this test case.");
                return;
            }
            userData.Add("facebookId", FBId);
            userData.Add("guestConversion", guestConversion);
        }

		Seam.SDK.Utils.UtilWeb.post("https://staging-server.example/facebook/rest/api/mobileUser", userData, true, (result) =>
                {
                    Frame.Networking.SEAMTools.ProcessResult(result,
                                               () => // Success
                                               {
                                                   RalteroLog.LogDebug("Gartania user " + deviceUserName + (facebook ? " with FBId " + FBId : "") + " created successfully.");
                                                   successCallback?.Invoke();
                                               }, () => // On Error
                                               {
                                                   // The error line includes the SEAM error code and
                                                   // message taken from the result.
                                                   RalteroLog.LogError($"Error creating Gartania user {deviceUserName}{(facebook ? ", " + FBId : "")} ({result.SeamError.code}: {result.SeamError.message})");
                                                   errorCallback?.Invoke();
                                               }, true);
                });
    }

    private void GenerateSeed()
    {
        // Produces the hex text of the current UTC tick count, then replaces its first
        // SeedPrefix.Length characters with the prefix, so the length stays the same. For example,
        // ticks hex ABCDEF0123 becomes SeedPrefix followed by EF0123.
        var seed = DateTime.UtcNow.Ticks.ToString("X");
        seed = seed.Substring(SeedPrefix.Length);
        seed = SeedPrefix + seed;

        // Writing the property stores the seed in the native interface, where GetDeviceUsername
        // reads it.
        GartaniaGuestSeed = seed;
        OnPropertyChanged("GartaniaGuestSeed");
    }

    private string GetDeviceUsername()
    {
        long result;
        // The out value from GetMungeResult is discarded; only the returned text is used.
        return DeviceUsernamePrefix + Seam.SDK.Utils.UtilGuest.GetMungeResult(GartaniaGuestSeed, out result);
    }

	private INativeInterface GetNativeInterface()
	{
		// Resolved on each call rather than held by the static instance.
		return SRFrameUtil.GetContainer().Resolve<INativeInterface>();
	}

	private IAuthenticationService GetAuthenticationService()
	{
		return SRFrameUtil.GetContainer().Resolve<IAuthenticationService>();
	}

	private IUserModel GetUserModel()
	{
		return SRFrameUtil.GetContainer().Resolve<IUserModel>();
	}

	#endregion
}
