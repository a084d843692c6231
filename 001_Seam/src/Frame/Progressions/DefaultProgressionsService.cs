/*
 * Links the local progression and progression-map models to remote progression and rewards
 * clients. LoadProgressions replaces the local progressions with the server's.
 * ContributeProgression and OverwriteProgression merge the returned progressions, so the model can
 * raise level events. LoadProgressionMaps fetches one map per configured id, one after another,
 * and rebuilds each map's rewards per level. Every request carries the current session token, and
 * each failed request is logged, reported as a handled exception and signalled through OnError.
 */
using Between.Networking;
using Frame.Authentication;
using Frame.Logger;
using Frame.Networking;
using Frame.Rewards;
using Seam.SDK;
using Seam.SDK.Utils.Json;
using Seam.SDK.Core;
using Seam.SDK.progression;
using Seam.SDK.progression.Model;
using Seam.SDK.progression.Path;
using Seam.SDK.progression.Result;
using Seam.SDK.rewards;
using Seam.SDK.rewards.Model;
using Seam.SDK.rewards.Path;
using Seam.SDK.rewards.Result;
using Seam.SDK.store.Model;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Frame.Progressions
{
    public class DefaultProgressionsService : IProgressionsService
    {
        public event Action ProgressionsLoaded;

        /// <summary>
        /// Both clients are built once in the constructor, and every request below goes through
        /// them.
        /// </summary>
        private SeamProgression _seamProgressionClientProxy;
        private SeamRewardsClient _seamRewardsClientProxy;
        private ProgressionsModel _progressionsModel;
        private ProgressionMapsModel _progressionMapsModel;
        protected ProgressionsConfig _progressionsConfig;
        private ProgressionMapsConfig _progressionMapConfig;
        private IAuthenticationService _authenticationService;

        public DefaultProgressionsService(SeamEnvironment environment, SeamOptions options, 
                                  ProgressionsModel progressionsModel, ProgressionsConfig progressionsConfig, 
                                  ProgressionMapsModel progressionMapsModel, ProgressionMapsConfig progressionMapConfig,
                                  IAuthenticationService authenticationService)
        {
            _progressionsModel = progressionsModel;
            _progressionsConfig = progressionsConfig;
            _progressionMapsModel = progressionMapsModel;
            _progressionMapConfig = progressionMapConfig;
            // Both clients get the same environment settings and options. They differ only in the
            // service they call.
            _seamProgressionClientProxy = SeamProgressionClient.Builder().Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, environment.masterSecret, options);
            _seamRewardsClientProxy = SeamRewardsClient.Builder().Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, environment.masterSecret, options);
            _authenticationService = authenticationService;
        }


        /// <summary>
        /// Requests the user's progressions with an empty parameter set. On success the model is
        /// cleared and refilled without level events. Then ProgressionsLoaded is set, and the
        /// ProgressionsLoaded event and OnComplete are raised, in that order.
        /// </summary>
        public void LoadProgressions(Action OnComplete =  null, Action OnError = null)
        {
            Dictionary<string, string> request = new Dictionary<string, string>();
            
            _seamProgressionClientProxy.myProgression(
                _authenticationService.CurrentSession.SessionToken, request, (MyProgressionResult myProgressionResult) =>
                {
                    // The first lambda handles a successful result and the second a failed one.
                    SEAMTools.ProcessResult(myProgressionResult, () =>
                    {
                        SetProgressionsInModel(myProgressionResult.ProgressionV1MyProgressionModel, false);
                        // The flag is set before the event fires, so listeners that read the model
                        // see it as loaded.
                        _progressionsModel.ProgressionsLoaded = true;
                        ProgressionsLoaded?.Invoke();
                        OnComplete?.Invoke();
                    }, () =>
                    {
                        RalteroLog.LogError(nameof(DefaultProgressionsService), nameof(LoadProgressions), "Load progression failed. Check response - {0}. ", myProgressionResult.SeamResponse.Json);
                        // Cleared on failure, so an earlier successful load does not leave the
                        // model marked as loaded after a failed reload.
                        _progressionsModel.ProgressionsLoaded = false;
                        RalteroLog.LogHandledException(new ProgressionLoadException(myProgressionResult.SeamResponse.Json));
                        OnError?.Invoke();
                    }, true);
                });
        }

        /// <summary>
        /// Adds amount to progression id on the server. The reply's progressions are merged into
        /// the model with fromContribution true, so ProgressionsModel can raise updated, level-up,
        /// level-down and max-level events. Negative amounts are sent as given.
        /// </summary>
        public void ContributeProgression(string id, long amount, Action OnComplete =  null, Action OnError = null)
        {
            // A zero contribution would add nothing, so OnComplete runs synchronously with no
            // request.
            if (amount == 0)
            {
                OnComplete?.Invoke();
                return;
            }

            // A one-entry map from progression id to amount, for example "xp" mapped to 50.
            ProgressionV1ContributeModel progressionV1ContributeBody = new ProgressionV1ContributeModel
            {
                contributions = new Dictionary<string, object> {
                    { id, amount}
                }
            };
            
            _seamProgressionClientProxy.contribute(
                progressionV1ContributeBody, _authenticationService.CurrentSession.SessionToken, (ContributeResult contributeProgressionResult) =>
                {
                    SEAMTools.ProcessResult(contributeProgressionResult, () =>
                    {
                        SetProgressionsInModel(contributeProgressionResult.ProgressionV1MyProgressionModel, true);
                        OnComplete?.Invoke();
                    }, () =>
                    {
                        RalteroLog.LogError(nameof(DefaultProgressionsService), nameof(ContributeProgression), "Contribute progression failed. Check response - {0}. ", contributeProgressionResult.SeamResponse.Json);
                        RalteroLog.LogHandledException(new ProgressionContributionException(contributeProgressionResult.SeamResponse.Json));
                        OnError?.Invoke();
                    }, true);
                });
        }

        /// <summary>
        /// Sets progression id for the current user to the given level and amount in one request,
        /// passing check and unlockRewards through. The reply is merged like a contribution, so
        /// level events can fire.
        /// </summary>
        public void OverwriteProgression(string id, int level, long amount, bool check, bool unlockRewards, Action OnComplete =  null, Action OnError = null)
        {
            // userId is read from the current session, so a signed-in user with a current session
            // is required.
            ProgressionV1OverwriteContributeModel progressionV1OverwriteProgressionBody = new ProgressionV1OverwriteContributeModel
            {
                userId = _authenticationService.CurrentSession.CurrentUser.Id,
                contributions = new Dictionary<string, ProgressionV1OverwriteContributionModel>{
                    {
                        id, new ProgressionV1OverwriteContributionModel
                        {
                            level = level,
                            amount = amount,
                            check = check
                        }
                    }
                },
                unlockRewards = unlockRewards
            };

            _seamProgressionClientProxy.overwriteProgression(
                progressionV1OverwriteProgressionBody, _authenticationService.CurrentSession.SessionToken, (OverwriteProgressionResult overwriteResult) =>
                {
                    SEAMTools.ProcessResult(overwriteResult, () =>
                    {
                        SetProgressionsInModel(overwriteResult.ProgressionV1MyProgressionModel, true);
                        OnComplete?.Invoke();
                    }, () =>
                    {
                        RalteroLog.LogError(nameof(DefaultProgressionsService), nameof(OverwriteProgression), "Overwrite progression failed. Check response - {0}. ", overwriteResult.SeamResponse.Json);
                        RalteroLog.LogHandledException(new ProgressionOverwriteException(overwriteResult.SeamResponse.Json));
                        OnError?.Invoke();
                    }, true);
                });
        }

        /// <summary>
        /// Starts the chain at index 0. Each map request is issued from the previous one's success
        /// callback, so the maps load strictly one after another.
        /// </summary>
        public void LoadProgressionMaps(Action OnComplete =  null, Action OnError = null)
        {
            LoadNextProgressionMap(0, OnComplete, OnError);
        }

        /// <summary>
        /// OnComplete fires only after the map at the last index succeeds. A failure calls OnError
        /// and ends the chain, leaving later maps unloaded. With ids [a, b, c], index 0 loads a, 1
        /// loads b, and 2 loads c and then completes.
        /// </summary>
        private void LoadNextProgressionMap(int index, Action OnComplete =  null, Action OnError = null)
        {
            LoadProgressionMap(_progressionMapConfig.SupportedIds[index],
                () =>
                {
                    //complete but no more maps to load
                    if (_progressionMapConfig.SupportedIds.Length - 1 == index)
                    {
                        OnComplete?.Invoke();
                    }
                    else
                    {
                        LoadNextProgressionMap(index + 1, OnComplete, OnError);
                    }
                }, OnError);
        }

        /// <summary>
        /// Fetches one progression type by id and stores its levels as a map. On failure the maps
        /// model is left unchanged.
        /// </summary>
        private void LoadProgressionMap(string mapID, Action OnComplete =  null, Action OnError = null)
        {
            GetProgressionTypePathObject progressionMapBody = new GetProgressionTypePathObject
            {
                id = mapID
            };

            _seamProgressionClientProxy.getProgressionType(
                progressionMapBody, _authenticationService.CurrentSession.SessionToken, (GetProgressionTypeResult progressionMapResult) =>
                {
                    SEAMTools.ProcessResult(progressionMapResult, () =>
                    {
                        SetProgressionMap(progressionMapResult.ProgressionV1Model);
                        
                        OnComplete?.Invoke();
                    }, () =>
                    {
                        RalteroLog.LogError(nameof(DefaultProgressionsService), nameof(LoadProgressionMap), "Load progression map failed. Check response - {0}. ", progressionMapResult.SeamResponse.Json);
                        RalteroLog.LogHandledException(new ProgressionLoadException(progressionMapResult.SeamResponse.Json));
                        OnError?.Invoke();
                    }, true);
                });
        }

        /// <summary>
        /// Copies each returned progression into the model. A full load clears the model first, so
        /// ids the server no longer returns disappear. Contribution replies update only the ids
        /// they contain and keep the rest.
        /// </summary>
        private void SetProgressionsInModel(ProgressionV1MyProgressionModel progressModelResult, bool fromContribution)
        {
            if (!fromContribution)
            {
                _progressionsModel.Clear();
            }

            foreach (KeyValuePair<string, ProgressionV1MyProgressionValueModel> progression in progressModelResult.progressions)
            {
                ProgressionV1MyProgressionValueModel current = progression.Value;
                // Missing first and last flags count as false. The rewards are passed along so the
                // model's level-up event can carry them.
                _progressionsModel.SetProgression(progression.Key,
                    new Progression(current.level, current.total, current.name, current.max, current.current, current.percentage, current.action, current.first ?? false, current.last ?? false), fromContribution, 
                    RewardsFromModels(current.rewards));
            }
        }

        /// <summary>
        /// Rebuilds the map for the response's type. It clears before creating because
        /// CreateProgressionMap uses Dictionary.Add, which throws on an existing key.
        /// </summary>
        private void SetProgressionMap(ProgressionV1Model progressionMapResult)
        {
            // The map is keyed by the response's type field, not by the id that was requested.
            string progressionId = progressionMapResult.type;
            _progressionMapsModel.ClearMap(progressionId);
            _progressionMapsModel.CreateProgressionMap(progressionId);
            
            ProgressionMap map = _progressionMapsModel.GetMap(progressionId);

            foreach (ProgressionV1LevelModel currentLevel in progressionMapResult.levels)
            {
                // A level with no number is stored as level 1. AddLevel uses Dictionary.Add, so a
                // repeated level number throws.
                map.AddLevel(currentLevel.level ?? 1, currentLevel.rewards);
            }
        }

        /// <summary>
        /// Converts each assigned reward in order, so an empty list gives an empty list.
        /// </summary>
        private List<RewardModel> RewardsFromModels(List<ProgressionV1AssignRewardModel> models)
        {
            List<RewardModel> rewards = new List<RewardModel>();
            foreach (ProgressionV1AssignRewardModel currentModel in models)
            {
                rewards.Add(RewardFromModel(currentModel));
            }

            return rewards;
        }

        private RewardModel RewardFromModel(ProgressionV1AssignRewardModel model)
        {
            // The product dictionary is converted on its own and can end up null if it cannot be
            // parsed.
            return new RewardModel(model.rewardId, model.expireDate, RewardProductFromDictionary(model.product), model.type, model.status);
        }

        /// <summary>
        /// Keeps only the id, name and attributes of the parsed product and leaves the other
        /// RewardProduct fields null. Returns null when parsing failed. Subclasses can override it
        /// to map more fields.
        /// </summary>
        protected virtual RewardProduct RewardProductFromDictionary(Dictionary<string, object> product)
        {
            StoreV1ProductModel conversion = ProductModelFromDictionary(product);
            if (conversion != null)
            {
                return new RewardProduct(conversion._id, conversion.name, null, null, conversion.attributeSet.attributes, null, null);
            }

            return null;
        }

        /// <summary>
        /// Round-trips the dictionary through JSON to get a typed product. Any exception is logged
        /// and reported as handled, and null is returned instead of propagating.
        /// </summary>
        protected StoreV1ProductModel ProductModelFromDictionary(Dictionary<string, object> product)
        {
            StoreV1ProductModel conversion = null;

            try
            {
                conversion = JsonHelpers.AutoDeserialize<StoreV1ProductModel>(JsonHelpers.Serialize(product));
            }
            catch (Exception)
            {
                RalteroLog.LogError("Reward Product was not in the correct format: " + product);
                RalteroLog.LogHandledException(new ProgressionRewardException(JsonHelpers.Serialize(product)));
            }

            return conversion;
        }

        /// <summary>
        /// Sends one deassign request for the current user for every reward id on every level of
        /// the named map, with no callback, so it returns without waiting for the results. The map
        /// has to be loaded first, because GetMap returns null for unknown names.
        /// </summary>
        public void DeassignAllRewards(string progressionMapName)
        {
            // Master mode is on only for these requests. The finally block turns it off even if a
            // request throws, so later client calls do not keep it.
            _seamRewardsClientProxy.OperateAsMaster = true;

            try
            {
                foreach (KeyValuePair<int, List<string>> levelRewards in _progressionMapsModel.GetMap(progressionMapName).RewardsPerLevel)
                {
                    foreach (string reward in levelRewards.Value)
                    {
                        DeassignRewardPathObject deassignBody = new DeassignRewardPathObject
                        {
                            rewardId = reward,
                            userId = _authenticationService.CurrentSession.CurrentUser.Id
                        };
                        _seamRewardsClientProxy.deassignReward(deassignBody, null);

                    }
                }
            }
            finally
            {
                _seamRewardsClientProxy.OperateAsMaster = false;
            }
        }
    }
}
