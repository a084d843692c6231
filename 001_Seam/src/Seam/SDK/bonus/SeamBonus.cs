/*
 * Declares the bonus operations as void methods that hand their outcome to an optional callback,
 * whose type is a result class specific to each operation. Nothing is returned directly, so a
 * caller that leaves out the callback gets no result through this interface. Most operations come
 * as two overloads, one taking a string-to-string query dictionary and one without it. The two
 * search operations exist only in the dictionary form. Requests are built from model types for
 * bodies and path objects for route values, and the user-facing multi bonus, simple bonus and
 * scratcher claim or lookup calls also take a session token string. In each pair the dictionary
 * and the callback can sit in the same argument position, so a bare null there matches both
 * overloads and does not compile without a cast or a named argument.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.bonus;
using Seam.SDK.bonus.Model;
using Seam.SDK.bonus.Path;
using Seam.SDK.bonus.Result;

namespace Seam.SDK.bonus
{
    /// <summary>
    /// The interface fixes only signatures and a callback type per operation; when and how often a
    /// callback runs is left to the implementing class.
    /// </summary>
    public interface SeamBonus
    {
        // operations
        // createBonusConfig
        void createBonusConfig(BonusV1BonusConfig bonusV1BonusConfig, Dictionary<string, string> queryParams, Action<CreateBonusConfigResult> callback = null);

        /// <summary>
        /// A call such as createBonusConfig(config, null) fails to compile because null converts to
        /// both the Dictionary and the Action parameter; write callback: null or cast the null to
        /// pick this overload.
        /// </summary>
        void createBonusConfig(BonusV1BonusConfig bonusV1BonusConfig, Action<CreateBonusConfigResult> callback = null);

        // readBonusConfig
        void readBonusConfig(ReadBonusConfigPathObject pathParams, Dictionary<string, string> queryParams, Action<ReadBonusConfigResult> callback = null);

        /// <summary>
        /// The ReadBonusConfigResult reaches the caller only through the callback, so calling this
        /// without one leaves the caller with no result.
        /// </summary>
        void readBonusConfig(ReadBonusConfigPathObject pathParams, Action<ReadBonusConfigResult> callback = null);

        // getBonusConfigByKey
        void getBonusConfigByKey(GetBonusConfigByKeyPathObject pathParams, Dictionary<string, string> queryParams, Action<GetBonusConfigByKeyResult> callback = null);

        void getBonusConfigByKey(GetBonusConfigByKeyPathObject pathParams, Action<GetBonusConfigByKeyResult> callback = null);

        // updateBonusConfig
        void updateBonusConfig(BonusV1BonusConfig bonusV1BonusConfig, UpdateBonusConfigPathObject pathParams, Dictionary<string, string> queryParams, Action<UpdateBonusConfigResult> callback = null);

        /// <summary>
        /// Every update method in this interface takes the body model first and the path object
        /// second, in both its overloads.
        /// </summary>
        void updateBonusConfig(BonusV1BonusConfig bonusV1BonusConfig, UpdateBonusConfigPathObject pathParams, Action<UpdateBonusConfigResult> callback = null);

        // searchBonusConfig
        void searchBonusConfig(Dictionary<string, string> queryParams, Action<SearchBonusConfigResult> callback = null);

        // deleteBonusConfig
        void deleteBonusConfig(DeleteBonusConfigPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteBonusConfigResult> callback = null);

        void deleteBonusConfig(DeleteBonusConfigPathObject pathParams, Action<DeleteBonusConfigResult> callback = null);

        // getMultiBonusData
        void getMultiBonusData(GetMultiBonusDataPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetMultiBonusDataResult> callback = null);

        /// <summary>
        /// The session token sits between the path object and the query dictionary, so
        /// getMultiBonusData(path, token, null) is ambiguous between this overload and the one
        /// above.
        /// </summary>
        void getMultiBonusData(GetMultiBonusDataPathObject pathParams, string sessionToken, Action<GetMultiBonusDataResult> callback = null);

        // postMultiBonusClaim
        void postMultiBonusClaim(PostMultiBonusClaimPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<PostMultiBonusClaimResult> callback = null);

        /// <summary>
        /// The claim takes no body model, only a path object and the session token; postSimpleBonus
        /// and postBonusScratcherClaim follow the same shape.
        /// </summary>
        void postMultiBonusClaim(PostMultiBonusClaimPathObject pathParams, string sessionToken, Action<PostMultiBonusClaimResult> callback = null);

        // updateUserMultiBonus
        void updateUserMultiBonus(BonusV1UpdatableBonus bonusV1UpdatableBonus, UpdateUserMultiBonusPathObject pathParams, Dictionary<string, string> queryParams, Action<UpdateUserMultiBonusResult> callback = null);

        /// <summary>
        /// The body is BonusV1UpdatableBonus rather than a config model, the same type that
        /// updateUserSimpleBonus takes, so one instance fits either call.
        /// </summary>
        void updateUserMultiBonus(BonusV1UpdatableBonus bonusV1UpdatableBonus, UpdateUserMultiBonusPathObject pathParams, Action<UpdateUserMultiBonusResult> callback = null);

        // deleteMultiBonus
        void deleteMultiBonus(DeleteMultiBonusPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteMultiBonusResult> callback = null);

        /// <summary>
        /// Unlike the get and claim calls for multi bonuses, the delete takes no session token in
        /// either overload.
        /// </summary>
        void deleteMultiBonus(DeleteMultiBonusPathObject pathParams, Action<DeleteMultiBonusResult> callback = null);

        // getSimpleBonusStatus
        void getSimpleBonusStatus(GetSimpleBonusStatusPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetSimpleBonusStatusResult> callback = null);

        void getSimpleBonusStatus(GetSimpleBonusStatusPathObject pathParams, string sessionToken, Action<GetSimpleBonusStatusResult> callback = null);

        // postSimpleBonus
        void postSimpleBonus(PostSimpleBonusPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<PostSimpleBonusResult> callback = null);

        void postSimpleBonus(PostSimpleBonusPathObject pathParams, string sessionToken, Action<PostSimpleBonusResult> callback = null);

        // updateUserSimpleBonus
        void updateUserSimpleBonus(BonusV1UpdatableBonus bonusV1UpdatableBonus, UpdateUserSimpleBonusPathObject pathParams, Dictionary<string, string> queryParams, Action<UpdateUserSimpleBonusResult> callback = null);

        /// <summary>
        /// This shares its body type with updateUserMultiBonus; only the path object type and the
        /// result type tell the two apart.
        /// </summary>
        void updateUserSimpleBonus(BonusV1UpdatableBonus bonusV1UpdatableBonus, UpdateUserSimpleBonusPathObject pathParams, Action<UpdateUserSimpleBonusResult> callback = null);

        // deleteSimpleBonus
        void deleteSimpleBonus(DeleteSimpleBonusPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteSimpleBonusResult> callback = null);

        void deleteSimpleBonus(DeleteSimpleBonusPathObject pathParams, Action<DeleteSimpleBonusResult> callback = null);

        // postBonusScratcherConfig
        void postBonusScratcherConfig(BonusV1ScratcherConfig bonusV1ScratcherConfig, Dictionary<string, string> queryParams, Action<PostBonusScratcherConfigResult> callback = null);

        /// <summary>
        /// This takes a BonusV1ScratcherConfig body and no path object; updateBonusScratcherConfig
        /// takes the same model type along with its path object.
        /// </summary>
        void postBonusScratcherConfig(BonusV1ScratcherConfig bonusV1ScratcherConfig, Action<PostBonusScratcherConfigResult> callback = null);

        // deleteBonusScratcherConfig
        void deleteBonusScratcherConfig(DeleteBonusScratcherConfigPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteBonusScratcherConfigResult> callback = null);

        void deleteBonusScratcherConfig(DeleteBonusScratcherConfigPathObject pathParams, Action<DeleteBonusScratcherConfigResult> callback = null);

        // searchBonusScratcherConfig
        void searchBonusScratcherConfig(Dictionary<string, string> queryParams, Action<SearchBonusScratcherConfigResult> callback = null);

        // getBonusScratcherConfigKey
        void getBonusScratcherConfigKey(GetBonusScratcherConfigKeyPathObject pathParams, Dictionary<string, string> queryParams, Action<GetBonusScratcherConfigKeyResult> callback = null);

        void getBonusScratcherConfigKey(GetBonusScratcherConfigKeyPathObject pathParams, Action<GetBonusScratcherConfigKeyResult> callback = null);

        // updateBonusScratcherConfig
        void updateBonusScratcherConfig(BonusV1ScratcherConfig bonusV1ScratcherConfig, UpdateBonusScratcherConfigPathObject pathParams, Dictionary<string, string> queryParams, Action<UpdateBonusScratcherConfigResult> callback = null);

        void updateBonusScratcherConfig(BonusV1ScratcherConfig bonusV1ScratcherConfig, UpdateBonusScratcherConfigPathObject pathParams, Action<UpdateBonusScratcherConfigResult> callback = null);

        // getMyNextScratcher
        void getMyNextScratcher(string sessionToken, Dictionary<string, string> queryParams, Action<GetMyNextScratcherResult> callback = null);

        /// <summary>
        /// No path object or body is needed here, so the session token is the only required input
        /// of this bonus call.
        /// </summary>
        void getMyNextScratcher(string sessionToken, Action<GetMyNextScratcherResult> callback = null);

        // postBonusScratcherClaim
        void postBonusScratcherClaim(PostBonusScratcherClaimPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<PostBonusScratcherClaimResult> callback = null);

        void postBonusScratcherClaim(PostBonusScratcherClaimPathObject pathParams, string sessionToken, Action<PostBonusScratcherClaimResult> callback = null);

        // postBonusScratcher
        void postBonusScratcher(BonusV1Scratcher bonusV1Scratcher, Dictionary<string, string> queryParams, Action<PostBonusScratcherResult> callback = null);

        /// <summary>
        /// This takes a BonusV1Scratcher body and no session token, unlike the scratcher claim and
        /// next-scratcher calls.
        /// </summary>
        void postBonusScratcher(BonusV1Scratcher bonusV1Scratcher, Action<PostBonusScratcherResult> callback = null);
    }
}
