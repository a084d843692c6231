/*
 * Declares the contract for user operations. Every method returns void, and its outcome goes to an
 * optional callback (defaulting to null) typed to that operation's own result class. Each method
 * takes its arguments in a fixed order, using only those the operation needs: a request model, a
 * path-parameter object, a session token string, a string-to-string query dictionary, then the
 * callback. Each operation comes as a set of overloads that differ only in whether they accept the
 * token and the query dictionary. Several overload sets cannot tell a bare null argument apart, so
 * callers should pass typed values or named arguments.
 */
namespace Seam.SDK.users
{
	/// <summary>
	/// Results arrive only through the callback parameter, so a caller that needs an outcome must
	/// pass one. Leaving the default null still compiles. An implementing type has to supply every
	/// overload listed here.
	/// </summary>
	public interface SeamUsers
	{
		/// <summary>
		/// There is no session-token form of this operation, unlike getUserRetrieve further down.
		/// The query dictionary holds one value per key, so a query name cannot be repeated in one
		/// call.
		/// </summary>
		void getUserRetrieveBalance(global::Seam.SDK.users.Path.GetUserRetrieveBalancePathObject pathParams,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.GetUserRetrieveBalanceResult> callback = null) ;
		void getUserRetrieveBalance(global::Seam.SDK.users.Path.GetUserRetrieveBalancePathObject pathParams,System.Action<global::Seam.SDK.users.Result.GetUserRetrieveBalanceResult> callback = null) ;
		/// <summary>
		/// UserModel is also the model argument of postUsersAuthenticate and postEnableDisableUser.
		/// Each of these operations reports through its own result type.
		/// </summary>
		void postUsersCreate(global::Seam.SDK.users.Model.UserModel userModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersCreateResult> callback = null) ;
		void postUsersCreate(global::Seam.SDK.users.Model.UserModel userModel,System.Action<global::Seam.SDK.users.Result.PostUsersCreateResult> callback = null) ;
		/// <summary>
		/// LoginModel is shared with postUsersIdentify and debugLoginTestUser. The three differ in
		/// the result type their callbacks receive, not in what they accept.
		/// </summary>
		void postUsersLogin(global::Seam.SDK.users.Model.LoginModel loginModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersLoginResult> callback = null) ;
		void postUsersLogin(global::Seam.SDK.users.Model.LoginModel loginModel,System.Action<global::Seam.SDK.users.Result.PostUsersLoginResult> callback = null) ;
		/// <summary>
		/// Both overloads require the query dictionary, and neither takes a model.
		/// getUsersSearch(null, cb) does not compile because null converts to both string and
		/// Dictionary, so neither overload is better. Cast the null or use named arguments, for
		/// example getUsersSearch(queryParams: q, callback: cb), which leaves only the token-less
		/// overload applicable.
		/// </summary>
		void getUsersSearch(string sessionToken,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.GetUsersSearchResult> callback = null) ;
		void getUsersSearch(System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.GetUsersSearchResult> callback = null) ;
		/// <summary>
		/// This uses the same two-overload layout as getUsersSearch, with the same compile-time tie
		/// when the first argument is a bare null.
		/// </summary>
		void getUsersSearchIds(string sessionToken,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.GetUsersSearchIdsResult> callback = null) ;
		void getUsersSearchIds(System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.GetUsersSearchIdsResult> callback = null) ;
		/// <summary>
		/// This follows the same pattern as getUsersSearch, so passing null first is ambiguous here
		/// too.
		/// </summary>
		void getUsersCount(string sessionToken,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.GetUsersCountResult> callback = null) ;
		void getUsersCount(System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.GetUsersCountResult> callback = null) ;
		/// <summary>
		/// The four overloads cover every combination of session token and query dictionary.
		/// postUsersUpdate(p, path, null) is ambiguous because null fits the string, Dictionary and
		/// callback slots alike. postUsersUpdate(p, path, callback: cb) binds only to the
		/// three-parameter overload, since the others each need a token or a query map.
		/// </summary>
		void postUsersUpdate(global::Seam.SDK.users.Model.ProfileModel profileModel,global::Seam.SDK.users.Path.PostUsersUpdatePathObject pathParams,string sessionToken,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersUpdateResult> callback = null) ;
		void postUsersUpdate(global::Seam.SDK.users.Model.ProfileModel profileModel,global::Seam.SDK.users.Path.PostUsersUpdatePathObject pathParams,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersUpdateResult> callback = null) ;
		void postUsersUpdate(global::Seam.SDK.users.Model.ProfileModel profileModel,global::Seam.SDK.users.Path.PostUsersUpdatePathObject pathParams,System.Action<global::Seam.SDK.users.Result.PostUsersUpdateResult> callback = null) ;
		void postUsersUpdate(global::Seam.SDK.users.Model.ProfileModel profileModel,global::Seam.SDK.users.Path.PostUsersUpdatePathObject pathParams,string sessionToken,System.Action<global::Seam.SDK.users.Result.PostUsersUpdateResult> callback = null) ;
		/// <summary>
		/// This has the same four-overload layout and null ambiguity as postUsersUpdate and takes
		/// the same ProfileModel. Its path object is of type PutUsersUpdatePathObject, not the one
		/// postUsersUpdate uses.
		/// </summary>
		void putUsersUpdate(global::Seam.SDK.users.Model.ProfileModel profileModel,global::Seam.SDK.users.Path.PutUsersUpdatePathObject pathParams,string sessionToken,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PutUsersUpdateResult> callback = null) ;
		void putUsersUpdate(global::Seam.SDK.users.Model.ProfileModel profileModel,global::Seam.SDK.users.Path.PutUsersUpdatePathObject pathParams,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PutUsersUpdateResult> callback = null) ;
		void putUsersUpdate(global::Seam.SDK.users.Model.ProfileModel profileModel,global::Seam.SDK.users.Path.PutUsersUpdatePathObject pathParams,System.Action<global::Seam.SDK.users.Result.PutUsersUpdateResult> callback = null) ;
		void putUsersUpdate(global::Seam.SDK.users.Model.ProfileModel profileModel,global::Seam.SDK.users.Path.PutUsersUpdatePathObject pathParams,string sessionToken,System.Action<global::Seam.SDK.users.Result.PutUsersUpdateResult> callback = null) ;
		/// <summary>
		/// Only the query dictionary is optional here; there is neither a path object nor a token
		/// overload.
		/// </summary>
		void postUsersBulkUpdate(global::Seam.SDK.users.Model.BulkUpdateModel bulkUpdateModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersBulkUpdateResult> callback = null) ;
		void postUsersBulkUpdate(global::Seam.SDK.users.Model.BulkUpdateModel bulkUpdateModel,System.Action<global::Seam.SDK.users.Result.PostUsersBulkUpdateResult> callback = null) ;
		/// <summary>
		/// Of the four overloads, one needs no argument at all. postUsersLogout() binds to the
		/// callback-only form, because every other form requires a token or a query map.
		/// postUsersLogout(null) does not compile, since null converts equally to string,
		/// Dictionary and the callback type.
		/// </summary>
		void postUsersLogout(string sessionToken,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersLogoutResult> callback = null) ;
		void postUsersLogout(System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersLogoutResult> callback = null) ;
		void postUsersLogout(System.Action<global::Seam.SDK.users.Result.PostUsersLogoutResult> callback = null) ;
		void postUsersLogout(string sessionToken,System.Action<global::Seam.SDK.users.Result.PostUsersLogoutResult> callback = null) ;
		/// <summary>
		/// This operation is identified by a path object and has no session-token overload, unlike
		/// postUsersLogout whose forms accept a token string.
		/// </summary>
		void postUsersForceLogout(global::Seam.SDK.users.Path.PostUsersForceLogoutPathObject pathParams,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersForceLogoutResult> callback = null) ;
		void postUsersForceLogout(global::Seam.SDK.users.Path.PostUsersForceLogoutPathObject pathParams,System.Action<global::Seam.SDK.users.Result.PostUsersForceLogoutResult> callback = null) ;
		/// <summary>
		/// ValidateModel is used only by this operation in this interface, and only the query
		/// dictionary is optional.
		/// </summary>
		void postUsersValidate(global::Seam.SDK.users.Model.ValidateModel validateModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersValidateResult> callback = null) ;
		void postUsersValidate(global::Seam.SDK.users.Model.ValidateModel validateModel,System.Action<global::Seam.SDK.users.Result.PostUsersValidateResult> callback = null) ;
		/// <summary>
		/// The pair differs only in whether a query dictionary is passed.
		/// </summary>
		void postUsersDeleteTestUsers(global::Seam.SDK.users.Model.DeleteTestUsersModel deleteTestUsersModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersDeleteTestUsersResult> callback = null) ;
		void postUsersDeleteTestUsers(global::Seam.SDK.users.Model.DeleteTestUsersModel deleteTestUsersModel,System.Action<global::Seam.SDK.users.Result.PostUsersDeleteTestUsersResult> callback = null) ;
		/// <summary>
		/// The target is given through a path object. postUsersDeleteUsers below takes an IdsModel
		/// instead and reports through a separate result type.
		/// </summary>
		void deleteUsersUser(global::Seam.SDK.users.Path.DeleteUsersUserPathObject pathParams,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.DeleteUsersUserResult> callback = null) ;
		void deleteUsersUser(global::Seam.SDK.users.Path.DeleteUsersUserPathObject pathParams,System.Action<global::Seam.SDK.users.Result.DeleteUsersUserResult> callback = null) ;
		/// <summary>
		/// An IdsModel is the only required input, and no token overload exists.
		/// </summary>
		void postUsersDeleteUsers(global::Seam.SDK.users.Model.IdsModel idsModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersDeleteUsersResult> callback = null) ;
		void postUsersDeleteUsers(global::Seam.SDK.users.Model.IdsModel idsModel,System.Action<global::Seam.SDK.users.Result.PostUsersDeleteUsersResult> callback = null) ;
		/// <summary>
		/// This takes the same LoginModel as postUsersLogin but delivers a PostUsersIdentifyResult.
		/// </summary>
		void postUsersIdentify(global::Seam.SDK.users.Model.LoginModel loginModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersIdentifyResult> callback = null) ;
		void postUsersIdentify(global::Seam.SDK.users.Model.LoginModel loginModel,System.Action<global::Seam.SDK.users.Result.PostUsersIdentifyResult> callback = null) ;
		/// <summary>
		/// This takes UserModel, not the LoginModel used by postUsersLogin and postUsersIdentify.
		/// </summary>
		void postUsersAuthenticate(global::Seam.SDK.users.Model.UserModel userModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersAuthenticateResult> callback = null) ;
		void postUsersAuthenticate(global::Seam.SDK.users.Model.UserModel userModel,System.Action<global::Seam.SDK.users.Result.PostUsersAuthenticateResult> callback = null) ;
		/// <summary>
		/// This has the four-overload token/query layout of postUsersUpdate. A bare null as the
		/// third argument is ambiguous, so name the argument being passed.
		/// </summary>
		void postUsersLink(global::Seam.SDK.users.Model.LinkModel linkModel,global::Seam.SDK.users.Path.PostUsersLinkPathObject pathParams,string sessionToken,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersLinkResult> callback = null) ;
		void postUsersLink(global::Seam.SDK.users.Model.LinkModel linkModel,global::Seam.SDK.users.Path.PostUsersLinkPathObject pathParams,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersLinkResult> callback = null) ;
		void postUsersLink(global::Seam.SDK.users.Model.LinkModel linkModel,global::Seam.SDK.users.Path.PostUsersLinkPathObject pathParams,System.Action<global::Seam.SDK.users.Result.PostUsersLinkResult> callback = null) ;
		void postUsersLink(global::Seam.SDK.users.Model.LinkModel linkModel,global::Seam.SDK.users.Path.PostUsersLinkPathObject pathParams,string sessionToken,System.Action<global::Seam.SDK.users.Result.PostUsersLinkResult> callback = null) ;
		/// <summary>
		/// This is the same layout as postUsersLink, with a ConvertModel and its own path object
		/// type. The same null tie applies to the third argument.
		/// </summary>
		void postUsersConvert(global::Seam.SDK.users.Model.ConvertModel convertModel,global::Seam.SDK.users.Path.PostUsersConvertPathObject pathParams,string sessionToken,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersConvertResult> callback = null) ;
		void postUsersConvert(global::Seam.SDK.users.Model.ConvertModel convertModel,global::Seam.SDK.users.Path.PostUsersConvertPathObject pathParams,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersConvertResult> callback = null) ;
		void postUsersConvert(global::Seam.SDK.users.Model.ConvertModel convertModel,global::Seam.SDK.users.Path.PostUsersConvertPathObject pathParams,System.Action<global::Seam.SDK.users.Result.PostUsersConvertResult> callback = null) ;
		void postUsersConvert(global::Seam.SDK.users.Model.ConvertModel convertModel,global::Seam.SDK.users.Path.PostUsersConvertPathObject pathParams,string sessionToken,System.Action<global::Seam.SDK.users.Result.PostUsersConvertResult> callback = null) ;
		/// <summary>
		/// This takes the same AclModel as putUserUpdateAcl below. Neither has a path object or
		/// token form, so only the query dictionary can be left out.
		/// </summary>
		void postUserUpdateAcl(global::Seam.SDK.users.Model.AclModel aclModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUserUpdateAclResult> callback = null) ;
		void postUserUpdateAcl(global::Seam.SDK.users.Model.AclModel aclModel,System.Action<global::Seam.SDK.users.Result.PostUserUpdateAclResult> callback = null) ;
		/// <summary>
		/// This mirrors postUserUpdateAcl, with a separate result type.
		/// </summary>
		void putUserUpdateAcl(global::Seam.SDK.users.Model.AclModel aclModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PutUserUpdateAclResult> callback = null) ;
		void putUserUpdateAcl(global::Seam.SDK.users.Model.AclModel aclModel,System.Action<global::Seam.SDK.users.Result.PutUserUpdateAclResult> callback = null) ;
		/// <summary>
		/// The four overloads combine token and query map. getUserRetrieve(path, null) is ambiguous
		/// for the same reason as postUsersUpdate, so use a named argument.
		/// </summary>
		void getUserRetrieve(global::Seam.SDK.users.Path.GetUserRetrievePathObject pathParams,string sessionToken,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.GetUserRetrieveResult> callback = null) ;
		void getUserRetrieve(global::Seam.SDK.users.Path.GetUserRetrievePathObject pathParams,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.GetUserRetrieveResult> callback = null) ;
		void getUserRetrieve(global::Seam.SDK.users.Path.GetUserRetrievePathObject pathParams,System.Action<global::Seam.SDK.users.Result.GetUserRetrieveResult> callback = null) ;
		void getUserRetrieve(global::Seam.SDK.users.Path.GetUserRetrievePathObject pathParams,string sessionToken,System.Action<global::Seam.SDK.users.Result.GetUserRetrieveResult> callback = null) ;
		/// <summary>
		/// MergeUsersModel is the only required input.
		/// </summary>
		void postUsersMerge(global::Seam.SDK.users.Model.MergeUsersModel mergeUsersModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostUsersMergeResult> callback = null) ;
		void postUsersMerge(global::Seam.SDK.users.Model.MergeUsersModel mergeUsersModel,System.Action<global::Seam.SDK.users.Result.PostUsersMergeResult> callback = null) ;
		/// <summary>
		/// This reuses LoginModel, so any model built for postUsersLogin can be passed here as
		/// well.
		/// </summary>
		void debugLoginTestUser(global::Seam.SDK.users.Model.LoginModel loginModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.DebugLoginTestUserResult> callback = null) ;
		void debugLoginTestUser(global::Seam.SDK.users.Model.LoginModel loginModel,System.Action<global::Seam.SDK.users.Result.DebugLoginTestUserResult> callback = null) ;
		/// <summary>
		/// A path object alone identifies the request.
		/// </summary>
		void migrateUser(global::Seam.SDK.users.Path.MigrateUserPathObject pathParams,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.MigrateUserResult> callback = null) ;
		void migrateUser(global::Seam.SDK.users.Path.MigrateUserPathObject pathParams,System.Action<global::Seam.SDK.users.Result.MigrateUserResult> callback = null) ;
		/// <summary>
		/// A CredentialModel is the only required input; there is no token overload.
		/// </summary>
		void resetUserPassword(global::Seam.SDK.users.Model.CredentialModel credentialModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.ResetUserPasswordResult> callback = null) ;
		void resetUserPassword(global::Seam.SDK.users.Model.CredentialModel credentialModel,System.Action<global::Seam.SDK.users.Result.ResetUserPasswordResult> callback = null) ;
		/// <summary>
		/// This pairs a UserModel with a path object, and only the query dictionary is optional.
		/// </summary>
		void postEnableDisableUser(global::Seam.SDK.users.Model.UserModel userModel,global::Seam.SDK.users.Path.PostEnableDisableUserPathObject pathParams,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostEnableDisableUserResult> callback = null) ;
		void postEnableDisableUser(global::Seam.SDK.users.Model.UserModel userModel,global::Seam.SDK.users.Path.PostEnableDisableUserPathObject pathParams,System.Action<global::Seam.SDK.users.Result.PostEnableDisableUserResult> callback = null) ;
		/// <summary>
		/// These four overloads have no path object. postValidateEmail(m, null) is ambiguous
		/// between the query, callback and token forms, so pass a typed value or a named argument.
		/// </summary>
		void postValidateEmail(global::Seam.SDK.users.Model.UsersV1ValidateEmailRequestModel usersV1ValidateEmailRequestModel,string sessionToken,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostValidateEmailResult> callback = null) ;
		void postValidateEmail(global::Seam.SDK.users.Model.UsersV1ValidateEmailRequestModel usersV1ValidateEmailRequestModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.users.Result.PostValidateEmailResult> callback = null) ;
		void postValidateEmail(global::Seam.SDK.users.Model.UsersV1ValidateEmailRequestModel usersV1ValidateEmailRequestModel,System.Action<global::Seam.SDK.users.Result.PostValidateEmailResult> callback = null) ;
		void postValidateEmail(global::Seam.SDK.users.Model.UsersV1ValidateEmailRequestModel usersV1ValidateEmailRequestModel,string sessionToken,System.Action<global::Seam.SDK.users.Result.PostValidateEmailResult> callback = null) ;
	}
}
