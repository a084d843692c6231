/*
 * Declares the progression operations a client can call: updating and pushing levels, managing
 * progression types, contributing to or overwriting progress, and reading the caller's or another
 * user's progression. Each method returns void and delivers its outcome through an optional
 * callback typed to that operation's result, defaulting to null. Several operations are overloaded
 * on whether a session token string and a dictionary of string query parameters are passed.
 * getProgressionType and overwriteProgression offer all four combinations of token and dictionary,
 * contribute always needs the token, and myProgression and userProgression have a single form
 * each.
 */
using System;
using System.Collections.Generic;

using Zenject;
using UnityEngine;
using UnityEngine.Events;
using Between.Seam.SDK.Information;
using Between.Seam.SDK.RestClient.InformationPath;
using Seam.SDK.RestClient.InformationPath;
using Seam.SDK.progression.Model;
using Seam.SDK.progression.Path;
using Seam.SDK.progression.Result;

namespace Seam.SDK.progression {
  public interface SeamProgression {

    /// <summary>
    /// A single level update sends a ProgressionV1LevelModel together with a path object that picks
    /// out its target.
    /// </summary>
    void updateProgressionLevel(ProgressionV1LevelModel progressionV1LevelModel, UpdateProgressionLevelPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<UpdateProgressionLevelResult> callback = null);

    void updateProgressionLevel(ProgressionV1LevelModel progressionV1LevelModel, UpdateProgressionLevelPathObject pathParams, System.Action<UpdateProgressionLevelResult> callback = null);


    /// <summary>
    /// Pushing levels sends ProgressionV1LevelsModel, a different type from the one taken by
    /// updateProgressionLevel above.
    /// </summary>
    void pushProgressionLevel(ProgressionV1LevelsModel progressionV1LevelsModel, PushProgressionLevelPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<PushProgressionLevelResult> callback = null);

    void pushProgressionLevel(ProgressionV1LevelsModel progressionV1LevelsModel, PushProgressionLevelPathObject pathParams, System.Action<PushProgressionLevelResult> callback = null);


    /// <summary>
    /// Level search has only the dictionary form, so its filters reach it only through the query
    /// parameters.
    /// </summary>
    void searchProgressionLevel( Dictionary<string,string> queryParams ,System.Action<SearchProgressionLevelResult> callback = null);

    void createProgressionType(ProgressionV1Model progressionV1Model,  Dictionary<string,string> queryParams ,System.Action<CreateProgressionTypeResult> callback = null);

    void createProgressionType(ProgressionV1Model progressionV1Model, System.Action<CreateProgressionTypeResult> callback = null);


    /// <summary>
    /// The four getProgressionType overloads cover every mix of session token and query dictionary,
    /// so a caller passes only the ones it has.
    /// </summary>
    void getProgressionType(GetProgressionTypePathObject pathParams, System.String sessionToken,  Dictionary<string,string> queryParams ,System.Action<GetProgressionTypeResult> callback = null);

    void getProgressionType(GetProgressionTypePathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<GetProgressionTypeResult> callback = null);

    void getProgressionType(GetProgressionTypePathObject pathParams, System.Action<GetProgressionTypeResult> callback = null);

    void getProgressionType(GetProgressionTypePathObject pathParams, System.String sessionToken, System.Action<GetProgressionTypeResult> callback = null);


    /// <summary>
    /// Updating a type takes ProgressionV1UpdateModel rather than the ProgressionV1Model used when
    /// creating one.
    /// </summary>
    void updateProgressionType(ProgressionV1UpdateModel progressionV1UpdateModel, UpdateProgressionTypePathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<UpdateProgressionTypeResult> callback = null);

    void updateProgressionType(ProgressionV1UpdateModel progressionV1UpdateModel, UpdateProgressionTypePathObject pathParams, System.Action<UpdateProgressionTypeResult> callback = null);


    void deleteProgressionType(DeleteProgressionTypePathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<DeleteProgressionTypeResult> callback = null);

    void deleteProgressionType(DeleteProgressionTypePathObject pathParams, System.Action<DeleteProgressionTypeResult> callback = null);


    void searchProgressionType( Dictionary<string,string> queryParams ,System.Action<SearchProgressionTypeResult> callback = null);

    /// <summary>
    /// Both contribute overloads require a session token, unlike overwriteProgression below, which
    /// also has token-free forms.
    /// </summary>
    void contribute(ProgressionV1ContributeModel progressionV1ContributeModel, System.String sessionToken,  Dictionary<string,string> queryParams ,System.Action<ContributeResult> callback = null);

    void contribute(ProgressionV1ContributeModel progressionV1ContributeModel, System.String sessionToken, System.Action<ContributeResult> callback = null);


    /// <summary>
    /// Like getProgressionType, overwriteProgression offers all four combinations of session token
    /// and query dictionary.
    /// </summary>
    void overwriteProgression(ProgressionV1OverwriteContributeModel progressionV1OverwriteContributeModel, System.String sessionToken,  Dictionary<string,string> queryParams ,System.Action<OverwriteProgressionResult> callback = null);

    void overwriteProgression(ProgressionV1OverwriteContributeModel progressionV1OverwriteContributeModel,  Dictionary<string,string> queryParams ,System.Action<OverwriteProgressionResult> callback = null);

    void overwriteProgression(ProgressionV1OverwriteContributeModel progressionV1OverwriteContributeModel, System.Action<OverwriteProgressionResult> callback = null);

    void overwriteProgression(ProgressionV1OverwriteContributeModel progressionV1OverwriteContributeModel, System.String sessionToken, System.Action<OverwriteProgressionResult> callback = null);


    /// <summary>
    /// myProgression takes a session token but no path object, while userProgression below takes a
    /// path object but no token; both exist only in the dictionary form.
    /// </summary>
    void myProgression(System.String sessionToken,  Dictionary<string,string> queryParams ,System.Action<MyProgressionResult> callback = null);

    void userProgression(UserProgressionPathObject pathParams,  Dictionary<string,string> queryParams ,System.Action<UserProgressionResult> callback = null);

  }
}
