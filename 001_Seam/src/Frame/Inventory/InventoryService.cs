/*
 * Keeps a cached set of product ids owned by the current user, loaded from the Seam store backend.
 * GetInventory runs an inventory search with the current session token and, on success, replaces
 * the cached set. ConsumeItem asks the server to consume one product and removes that id from the
 * cache once the server confirms. Progression level-up and level-down events trigger a refresh
 * with the default query. DeleteUserInventory switches the shared store client into master mode
 * for a single delete call.
 */
using Frame.Authentication;
using Frame.Logger;
using Frame.Networking;
using Frame.Networking.Client;
using Frame.Progressions;
using Seam.SDK;
using Seam.SDK.Core;
using Seam.SDK.store;
using Seam.SDK.store.Model;
using Seam.SDK.store.Path;
using System;
using System.Collections.Generic;

namespace Frame.Inventory
{
    public class GetInventoryException : Exception
    {
        public GetInventoryException(string json) : base($"Get inventory failed. Check response - {json}") { }
    }

    public class InventoryService : IInventoryService
    {
        /// <summary>
        /// Replaced as a whole on each successful fetch, so holders of an earlier reference keep
        /// the old contents.
        /// </summary>
        public HashSet<string> Inventory { get; private set; } = new HashSet<string>();
        private readonly IAuthenticationService _authenticationService;
        private readonly IProgressionsModel _progressionsModel;
        private readonly SeamStore _seamStoreProxy;

        public InventoryService(SeamEnvironment environment, SeamOptions options, IAuthenticationService authenticationService, IProgressionsModel progressionsModel)
        {
            _seamStoreProxy = SeamStoreClient.Builder().Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, environment.masterSecret, options);
            _authenticationService = authenticationService;
            _progressionsModel = progressionsModel;

            // With two null arguments, this resolves to the two-argument overload, so the refresh
            // uses the default query and passes no callbacks.
            _progressionsModel.ProgressionLevelUp += (sku, rewards) => GetInventory(null, null);
            _progressionsModel.ProgressionLevelDown += sku => GetInventory(null, null);

            RalteroLog.LogDebug("InventoryService::InventoryService - InventoryService initialized");
        }

        public void GetInventory(Dictionary<string, string> queryParams, Action<HashSet<string>> successCallback, Action errorCallback)
        {
            // Needs an active CurrentSession; the token is read when the request starts, not when
            // it completes.
            _seamStoreProxy.getInventorySearch(_authenticationService.CurrentSession.SessionToken, queryParams, getInventoryResult =>
            {
                SEAMTools.ProcessResult(getInventoryResult, () =>
                {
                    // A fresh set is built rather than clearing the old one, so a set already
                    // passed to an earlier success callback is not emptied.
                    Inventory = new HashSet<string>();

                    // Duplicate product ids in the response collapse to one entry, so the set
                    // records ownership, not quantity.
                    getInventoryResult.StoreV1InventorySearchModel.data.ForEach(item =>
                    {
                        Inventory.Add(item.productId);
                    });

                    RalteroLog.LogDebug($"InventoryService::GetInventory - Successfully gotten user inventory");
                    successCallback?.Invoke(Inventory);
                }, () =>
                {
                    RalteroLog.LogError($"InventoryService::GetInventory - Error getting user inventory. Check response - {getInventoryResult.SeamResponse.Json}");
                    RalteroLog.LogHandledException(new GetInventoryException(getInventoryResult.SeamResponse.Json));
                    errorCallback?.Invoke();
                });
            });
        }

        public void GetInventory(Action<HashSet<string>> successCallback, Action errorCallback)
        {
            // The default query is an empty JSON filter with a limit of 300 items per request.
            var queryParams = new Dictionary<string, string>
            {
                {
                    "query", "{}"
                },
                {
                    "limit", "300"
                }
            };

            GetInventory(queryParams, successCallback, errorCallback);
        }

        public void ConsumeItem(string productSku, Action successCallback, Action errorCallback)
        {
            var inputs = new ConsumeInventoryItemPathObject
            {
                productId = productSku,
            };

            // Sends an empty query dictionary; the product to consume travels in the path object.
            _seamStoreProxy.consumeInventoryItem(inputs, _authenticationService.CurrentSession.SessionToken, new Dictionary<string, string>(), consumeItemResult =>
            {
                SEAMTools.ProcessResult(consumeItemResult, () =>
                {
                    // The cache is updated only after the server reports success, so a failed
                    // consume leaves Inventory unchanged.
                    Inventory.Remove(productSku);
                    RalteroLog.LogDebug($"InventoryService::ConsumeItem - Successfully consumed inventory item with sku: {productSku}");
                    successCallback?.Invoke();
                }, () =>
                {
                    RalteroLog.LogError($"InventoryService::ConsumeItem - Error consuming inventory item. Check response - {consumeItemResult.SeamResponse.Json}");
                    RalteroLog.LogHandledException(new GetInventoryException(consumeItemResult.SeamResponse.Json));
                    errorCallback?.Invoke();
                });
            });
        }

        public void DeleteUserInventory()
        {
            var inputs = new DeleteUserInventoryPathObject
            {
                userId = _authenticationService.CurrentSession.CurrentUser.Id
            };

            // OperateAsMaster is set on the same client that every other call here uses.
            SeamStoreClient s = _seamStoreProxy as SeamStoreClient;
            s.OperateAsMaster = true;

            // The finally block turns master mode back off even if the delete throws, so later
            // inventory calls don't run with master rights.
            try
            {
                // Passes no callback, so the outcome of the delete is not observed here.
                _seamStoreProxy.deleteUserInventory(inputs, null);
            }
            finally
            {
                s.OperateAsMaster = false;
            }
        }
    }
}
