/*
 * Declares GDPR handler operations as pairs of void methods, one taking a query dictionary and one
 * not, that hand a per-operation result to an optional callback. Every operation takes exactly one
 * request model and no path object or session token. A bare null as the second argument matches
 * both overloads of a pair and does not compile without a cast or a named argument.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.gdpr;
using Seam.SDK.gdpr.Model;
using Seam.SDK.gdpr.Result;

namespace Seam.SDK.gdpr
{
    public interface SeamGdpr
    {
        // operations
        // createGDPREntityHandler
        void createGDPREntityHandler(GDPREntityRequestModel gDPREntityRequestModel, Dictionary<string, string> queryParams, Action<CreateGDPREntityHandlerResult> callback = null);

        /// <summary>
        /// Each operation has its own result type, so a callback written for one handler cannot be
        /// reused for another.
        /// </summary>
        void createGDPREntityHandler(GDPREntityRequestModel gDPREntityRequestModel, Action<CreateGDPREntityHandlerResult> callback = null);

        // validateAndRetrieveHandler
        void validateAndRetrieveHandler(ValidateAndRetrieveRequestModel validateAndRetrieveRequestModel, Dictionary<string, string> queryParams, Action<ValidateAndRetrieveHandlerResult> callback = null);

        void validateAndRetrieveHandler(ValidateAndRetrieveRequestModel validateAndRetrieveRequestModel, Action<ValidateAndRetrieveHandlerResult> callback = null);

        // optInHandler
        void optInHandler(OptInRequestModel optInRequestModel, Dictionary<string, string> queryParams, Action<OptInHandlerResult> callback = null);

        void optInHandler(OptInRequestModel optInRequestModel, Action<OptInHandlerResult> callback = null);

        // optOutHandler
        void optOutHandler(OptOutRequestModel optOutRequestModel, Dictionary<string, string> queryParams, Action<OptOutHandlerResult> callback = null);

        void optOutHandler(OptOutRequestModel optOutRequestModel, Action<OptOutHandlerResult> callback = null);

        // deleteHandler
        void deleteHandler(DeleteUserEntityRequestModel deleteUserEntityRequestModel, Dictionary<string, string> queryParams, Action<DeleteHandlerResult> callback = null);

        void deleteHandler(DeleteUserEntityRequestModel deleteUserEntityRequestModel, Action<DeleteHandlerResult> callback = null);

        // searchHandler
        void searchHandler(DeleteUserEntityRequestModel deleteUserEntityRequestModel, Dictionary<string, string> queryParams, Action<SearchHandlerResult> callback = null);

        /// <summary>
        /// searchHandler takes the same DeleteUserEntityRequestModel type as deleteHandler, so one
        /// built request fits both calls, while their result types differ.
        /// </summary>
        void searchHandler(DeleteUserEntityRequestModel deleteUserEntityRequestModel, Action<SearchHandlerResult> callback = null);
    }
}
