/*
 * Tracks a user's consent to legal documents against the Seam legal backend and a local
 * PlayerPrefs cache. RetrieveTermsAcceptance, or GetLegalDocuments given a result already fetched,
 * fills _availableDocuments with the server's documents and their statuses. The lookup methods
 * search that list by document type, so they need it loaded first. UpdateLegalDocumentStatus
 * queues local opt-in or opt-out entries in _optInModel. OptIn posts the queue and then records
 * the user id under LEGAL_INFO as JSON. Whether the service is active comes from the
 * "legal.isEnabled" config key through the Feature base class.
 */
using Frame.Authentication;
using Frame.Device;
using Frame.Logger;
using Frame.Logger.CrashAnalytics;
using Frame.Networking;
using Newtonsoft.Json;
using Seam.SDK;
using Seam.SDK.Core;
using Seam.SDK.legal;
using Seam.SDK.legal.Model;
using Seam.SDK.legal.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Frame.Legal
{
    public class AcceptedDocuments
    {
        public List<AcceptedDocumentModel> documents = new List<AcceptedDocumentModel>();
    }

    public class AcceptedDocumentModel
    {
        public string type;
        public string version;
    }

    public class LegalService : FeatureConfig.Feature, ILegalService
    {
        public event Action DocumentsUpdatedEvent;

        private const string ConfigKey = "legal.isEnabled";

        private const string BreadcrumbFilePath = @"C:\buildagent\workspace\WelveTro_release_3.1.0\WelveTro3_0\Library\PackageCache\com.raltero.frame@a7019d60c4c843995ab2d8653b166175a83e52b0\Scripts\Legal\Implementations\LegalService.cs";

        /// <summary>
        /// Contains the empty string, so a device with a null or empty country is treated as EU by
        /// IsEU.
        /// </summary>
        private readonly HashSet<string> EUCountries = new HashSet<string>() { "AT", "BE", "BG", "CY", "CZ", "DE", "DK", "EE", "EL", "ES", "FI", "FR", "HR", "HU", "IE", "IT", "LT", "LU", "LV", "MT", "NL", "PL", "PT", "RO", "SE", "SI", "SK", "UK", "GB", "GR", "" };
        private readonly HashSet<string> USACountries = new HashSet<string>() { "US" };

        private IUserModel _userModel;
        private IDeviceInfoService _deviceInfoService;
        private SeamLegal _seamLegalService;

        public const string LegalInfo = "LEGAL_INFO";
        public const string LegalMarks = "LEGAL_MARKS";

        private const string OptinStatus = "optin";
        private const string RequiredStatus = "required";
        private const string OptoutStatus = "optout";

        private AcceptedDocuments _acceptedDocuments;

        private List<LegalDocRetrieveItemSearchModel> _availableDocuments;
        private OptListModel _optInModel;

        public LegalService(SeamEnvironment environment, SeamOptions options, IDeviceInfoService deviceInfoService, IUserModel userModel)
        {
            _deviceInfoService = deviceInfoService;
            // Makes the inherited IsActive read the "legal.isEnabled" flag.
            IsActiveKey = ConfigKey;

            _seamLegalService = SeamLegalClient.Builder().Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, options);
            _optInModel = new OptListModel();
            _userModel = userModel;
        }

        /// <summary>
        /// The country is upper-cased before lookup, so "de" matches "DE", and a null country
        /// becomes "".
        /// </summary>
        public bool IsEU() { return EUCountries.Contains((_deviceInfoService.GetDeviceInfo().Country ?? string.Empty).ToUpper()); }
        public bool IsUSA() { return USACountries.Contains((_deviceInfoService.GetDeviceInfo().Country ?? string.Empty).ToUpper()); }

        public void RetrieveTermsAcceptance(Action callback, Action<string> errorCallback)
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: BreadcrumbFilePath, methodname: nameof(RetrieveTermsAcceptance));

            // If the user model has no id, the id comes next from the last locally stored
            // acceptance and finally from the device id.
            LegalInfoVO lastUserAcceptedTerms = GetLastAcceptedTermsUser();

            var userId = _userModel.User.Id;

            if (string.IsNullOrWhiteSpace(userId))
            {
                userId = lastUserAcceptedTerms != null ? lastUserAcceptedTerms.UserId : SeamUtil.GetDeviceId();
            }

            var queryParams = new Dictionary<string, string>
            {
                {
                    "userId",
                    userId
                }
            };

            _seamLegalService.getLegalDocumentValidateRetrieve(queryParams, result =>
            {
                SEAMTools.ProcessResult(result, () =>
                {
                    RalteroLog.LogDebug("Seam Legal documents retrieved sucessfully");

                    // Replaces the whole list; the lookup methods below read only this latest
                    // server snapshot.
                    _availableDocuments = result.LegalDocRetrieveSearchModel.data;
                    callback?.Invoke();
                }, () =>
                {
                    RalteroLog.LogError("Seam Legal error: " + result.SeamError.message);
                    RalteroLog.LogHandledException(new ValidateAndRetrieveHandlerException());
                    errorCallback?.Invoke(result.SeamResponse.Json);
                });
            });
        }

        /// <summary>
        /// Does the same result handling as RetrieveTermsAcceptance, for a result obtained by
        /// another caller.
        /// </summary>
        public void GetLegalDocuments(GetLegalDocumentValidateRetrieveResult seamResult, Action callback, Action<string> errorCallback)
        {
            SEAMTools.ProcessResult(seamResult, () =>
            {
                RalteroLog.LogDebug("Seam Legal documents retrieved sucessfully");

                _availableDocuments = seamResult.LegalDocRetrieveSearchModel.data;
                callback?.Invoke();
            }, () =>
            {
                RalteroLog.LogError("Seam Legal error: " + seamResult.SeamError.message);
                RalteroLog.LogHandledException(new ValidateAndRetrieveHandlerException());
                errorCallback?.Invoke(seamResult.SeamResponse.Json);
            });
        }

        public void OptIn(Action successCallback, Action<string> errorCallback)
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: BreadcrumbFilePath, methodname: nameof(OptIn));

            // An empty queue succeeds at once without contacting the server.
            if (_optInModel.Count == 0)
            {
                successCallback?.Invoke();
                return;
            }

            LegalInfoVO lastUserAcceptedTerms = GetLastAcceptedTermsUser();

            var userId = _userModel.User.Id;

            if (string.IsNullOrWhiteSpace(userId))
            {
                userId = lastUserAcceptedTerms != null ? lastUserAcceptedTerms.UserId : SeamUtil.GetDeviceId();
            }

            // Queued entries are created with an empty userId, so the resolved id is filled in
            // here just before posting.
            foreach (var optInDoc in _optInModel)
            {
                optInDoc.userId = userId;
            }

            _seamLegalService.postOpt(_optInModel, result =>
            {
                SEAMTools.ProcessResult(result, () =>
                {
                    RalteroLog.LogDebug("Seam Legal terms stored on server.");
                    // The id that was posted is saved locally, tagged facebook when the user has
                    // Facebook and guest otherwise; the queue itself is not cleared here.
                    StoreOptInLocally(userId, _userModel.User.HasFacebook ? LegalInfoVO.LegalUserIdType.facebook : LegalInfoVO.LegalUserIdType.guest);

                    successCallback?.Invoke();
                }, () =>
                {
                    RalteroLog.LogError("Seam Legal Opt error: " + result.SeamError.message);
                    RalteroLog.LogHandledException(new OptInHandlerException());
                    errorCallback?.Invoke(result.SeamResponse.Json);
                });
            });
        }

        /// <summary>
        /// Clears the queued entries and the stored LEGAL_INFO record; LEGAL_MARKS is left
        /// untouched.
        /// </summary>
        public void RemoveLocalOptInAndTerms()
        {
            _optInModel?.Clear();
            PlayerPrefs.DeleteKey(LegalInfo);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Returns null when no marks have ever been stored.
        /// </summary>
        public LegalMarksVO GetLegalMarks()
        {
            if (!PlayerPrefs.HasKey(LegalMarks))
                return null;

            return JsonConvert.DeserializeObject<LegalMarksVO>(PlayerPrefs.GetString(LegalMarks));
        }

        public void StoreLegalMarks(LegalMarksVO legalMarksVO)
        {
            PlayerPrefs.DeleteKey(LegalMarks);
            PlayerPrefs.SetString(LegalMarks, JsonConvert.SerializeObject(legalMarksVO));
            PlayerPrefs.Save();
        }

        public LegalInfoVO GetLastAcceptedTermsUser()
        {
            if (!PlayerPrefs.HasKey(LegalInfo))
                return null;

            return JsonConvert.DeserializeObject<LegalInfoVO>(PlayerPrefs.GetString(LegalInfo));
        }

        /// <summary>
        /// The Facebook id wins when both are given; if both are null or empty, nothing is written
        /// and any existing record stays.
        /// </summary>
        public void StoreOptInLocally(string fbId, string guestId)
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: BreadcrumbFilePath, methodname: nameof(StoreOptInLocally));

            if (!string.IsNullOrEmpty(fbId))
            {
                StoreOptInLocally(fbId, LegalInfoVO.LegalUserIdType.facebook);
            }
            else if (!string.IsNullOrEmpty(guestId))
            {
                StoreOptInLocally(guestId, LegalInfoVO.LegalUserIdType.guest);
            }
        }

        /// <summary>
        /// The existing record is deleted first, so a call with an empty id leaves no record at
        /// all.
        /// </summary>
        private void StoreOptInLocally(string id, LegalInfoVO.LegalUserIdType type)
        {
            PlayerPrefs.DeleteKey(LegalInfo);

            if (type == LegalInfoVO.LegalUserIdType.facebook || type == LegalInfoVO.LegalUserIdType.guest)
            {
                if (!string.IsNullOrEmpty(id))
                {
                    PlayerPrefs.SetString(LegalInfo, JsonConvert.SerializeObject(new LegalInfoVO(type, id)));
                }
            }

            PlayerPrefs.Save();
        }

        public LegalDocumentModel GetDocumentInfo(string documentType)
        {
            // Uses First, so it throws InvalidOperationException when no document has that type,
            // unlike the FirstOrDefault lookups below.
            return _availableDocuments.First(t => t.legalDocument.type == documentType).legalDocument;
        }

        public bool IsNewDocument(string documentType)
        {
            var model = _availableDocuments.FirstOrDefault(t => t.legalDocument.type == documentType);

            // True only when the server status is exactly "required"; an unknown type gives false.
            return (model != null && model.status == RequiredStatus);
        }

        public bool IsDocumentAccepted(string documentType)
        {
            var model = _availableDocuments.FirstOrDefault(t => t.legalDocument.type == documentType);

            return (model != null && model.status == OptinStatus);
        }

        public bool IsDocumentLocallyAccepted(string documentType)
        {
            // The last queued entry for a type wins: accept then reject leaves an optout entry
            // last, so this returns false and IsDocumentLocallyRejected returns true.
            var model = _optInModel.Count > 0 && _optInModel.Any(t => t.type == documentType) ? _optInModel.Last(t => t.type == documentType) : null;

            return (model != null && model.status == OptinStatus);
        }

        public bool IsDocumentRejected(string documentType)
        {
            LegalDocRetrieveItemSearchModel model = _availableDocuments.Find(t => t.legalDocument.type == documentType);

            return (model != null && model.status == OptoutStatus);
        }

        public bool IsDocumentLocallyRejected(string documentType)
        {
            var model = _optInModel.Count > 0 && _optInModel.Any(t => t.type == documentType) ? _optInModel.Last(t => t.type == documentType) : null;

            return (model != null && model.status == OptoutStatus);
        }

        public bool DocumentExists(string documentType)
        {
            // Like the other lookups, this throws if called before any document list has been
            // loaded.
            return _availableDocuments.Any(t => t.legalDocument.type == documentType);
        }

        public string[] GetOptInDocumentIds()
        {
            return _optInModel.Select(document => document._id).ToArray();
        }

        /// <summary>
        /// Each call appends a new entry rather than replacing an earlier one for the same type; an
        /// unknown type is ignored and raises no event.
        /// </summary>
        public void UpdateLegalDocumentStatus(string documentType, bool acceptDocument)
        {
            var model = _availableDocuments.FirstOrDefault(t => t.legalDocument.type == documentType);

            if (model != null)
            {
                var newItem = new OptModel
                {
                    type = documentType,
                    userId = string.Empty,
                    version = model.legalDocument.version,
                    lastActionDate = DateTime.Now
                };

                if (acceptDocument)
                {
                    newItem.status = OptinStatus;
                }
                else
                {
                    newItem.status = OptoutStatus;
                }

                _optInModel.Add(newItem);
                // Raised only when an entry was actually queued.
                DocumentsUpdatedEvent?.Invoke();
            }
        }
    }
}
