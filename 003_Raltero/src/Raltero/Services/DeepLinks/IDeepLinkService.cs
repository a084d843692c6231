/*
 * Declares deep link handling. Link data can be stored with its source, an optional source name
 * and a campaign id, and AreLinksPending can be checked. Two execution calls take a completion
 * callback, one for pending links and one for given data.
 */
using System;
using System.Collections.Generic;
using Raltero.Modules.Deeplinks;
using UniRx;

namespace Raltero.Services.DeepLinks {
  public interface IDeepLinkService {
    bool AreLinksPending { get; }

    void StoreDeepLink(Dictionary<string, string> deepLinkData, DeepLinkSource source, string sourceName = null, int campaignId = 0);

    void ExecutePendingLink(Action onCompletedCallback);

    void ExecuteDeepLink(Dictionary<string, string> deepLinkData, Action onCompletedCallback, DeepLinkSource source, string sourceName = null, int campaignId = 0);
  }

  public enum DeepLinkSource {
    Jumbotron,
    PushNotification,
    PromoPopup,
    AppInternal
  }
}
