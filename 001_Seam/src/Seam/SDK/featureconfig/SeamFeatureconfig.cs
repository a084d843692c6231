/*
 * Declares feature configuration operations as void methods that deliver a result specific to each
 * operation only through an optional callback. Most operations pair a query-dictionary overload
 * with a shorter one. search and getDefault exist only with the dictionary, and getConfiguration
 * has a token form and a token-less form, both of which require it. setup, createV2, update and
 * getContextConfiguration take body models, while searchOne and both delete variants take path
 * objects.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.featureconfig;
using Seam.SDK.featureconfig.Model;
using Seam.SDK.featureconfig.Path;
using Seam.SDK.featureconfig.Result;

namespace Seam.SDK.featureconfig
{
    public interface SeamFeatureconfig
    {
        // operations
        // setup
        void setup(FeatureconfigV1ConfigRequestModel featureconfigV1ConfigRequestModel, Dictionary<string, string> queryParams, Action<SetupResult> callback = null);

        void setup(FeatureconfigV1ConfigRequestModel featureconfigV1ConfigRequestModel, Action<SetupResult> callback = null);

        // createV2
        void createV2(FeatureConfigModel featureConfigModel, Dictionary<string, string> queryParams, Action<CreateV2Result> callback = null);

        /// <summary>
        /// createV2 and update share the FeatureConfigModel body type, while setup takes its own
        /// request model.
        /// </summary>
        void createV2(FeatureConfigModel featureConfigModel, Action<CreateV2Result> callback = null);

        // search
        void search(Dictionary<string, string> queryParams, Action<SearchResult> callback = null);

        // update
        void update(FeatureConfigModel featureConfigModel, Dictionary<string, string> queryParams, Action<UpdateResult> callback = null);

        void update(FeatureConfigModel featureConfigModel, Action<UpdateResult> callback = null);

        // getConfiguration
        void getConfiguration(string sessionToken, Dictionary<string, string> queryParams, Action<GetConfigurationResult> callback = null);

        /// <summary>
        /// Unlike the other pairs, this one leaves out the session token rather than the
        /// dictionary, so every getConfiguration call needs a dictionary argument.
        /// </summary>
        void getConfiguration(Dictionary<string, string> queryParams, Action<GetConfigurationResult> callback = null);

        // getContextConfiguration
        void getContextConfiguration(FeatureContextConfigModel featureContextConfigModel, Dictionary<string, string> queryParams, Action<GetContextConfigurationResult> callback = null);

        void getContextConfiguration(FeatureContextConfigModel featureContextConfigModel, Action<GetContextConfigurationResult> callback = null);

        // searchOne
        void searchOne(SearchOnePathObject pathParams, Dictionary<string, string> queryParams, Action<SearchOneResult> callback = null);

        void searchOne(SearchOnePathObject pathParams, Action<SearchOneResult> callback = null);

        // forcedDelete
        void forcedDelete(ForcedDeletePathObject pathParams, Dictionary<string, string> queryParams, Action<ForcedDeleteResult> callback = null);

        /// <summary>
        /// forcedDelete and delete take different path object types and report through different
        /// result types, so each callback must be typed to its own call.
        /// </summary>
        void forcedDelete(ForcedDeletePathObject pathParams, Action<ForcedDeleteResult> callback = null);

        // delete
        void delete(DeletePathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteResult> callback = null);

        void delete(DeletePathObject pathParams, Action<DeleteResult> callback = null);

        // getDefault
        void getDefault(Dictionary<string, string> queryParams, Action<GetDefaultResult> callback = null);
    }
}
