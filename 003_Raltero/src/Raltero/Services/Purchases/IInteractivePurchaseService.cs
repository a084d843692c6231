/*
 * Declares a purchase of a BoostProduct shown with title, message, art and texts, ending through
 * string-carrying complete or fail callbacks, or a cancelled callback.
 */
using System;
using Raltero.Modules.Purchases;
using UnityEngine;

namespace Raltero.Services.Purchases {
  public interface IInteractivePurchaseService {
    void PurchaseItem(BoostProduct product, string title,  string message, 
                              GameObject productArt, string footNote, string successMessage, Action<string> completeCallback, 
                              Action<string> failCallback, Action cancelledCallback);
  }
}
