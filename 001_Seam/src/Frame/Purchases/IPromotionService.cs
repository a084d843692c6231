/*
 * Declares access to promotions: a cached list, today's promotions or one by id fetched
 * asynchronously, and events for updates and endings.
 */
using System;
using System.Collections.Generic;

namespace Frame.Purchases
{
   public interface IPromotionService
   {
      event Action PromosUpdated;

      event Action<string> PromoEnded;

      List<Promotion> Promotions { get; }


      void CleanCache();
      void GetTodayPromotionsAsync(Action<List<Promotion>> callback, Action error);

      void GetPromotionByIdAsync(string id, Action<Promotion> callback, Action error);

   }
}
