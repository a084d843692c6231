/*
 * Inventory is a HashSet of strings, fetched with or without query parameters. Items can be
 * consumed by SKU, and the user's inventory can be deleted.
 */
using System;
using System.Collections.Generic;

namespace Frame.Inventory
{
	public interface IInventoryService
	{	
		HashSet<String> Inventory { get; }
		void GetInventory(Dictionary<string, string> queryParams, Action<HashSet<string>> successCallback, Action errorCallback);
		void GetInventory(Action<HashSet<string>> successCallback, Action errorCallback);
		void ConsumeItem(string productSku, Action successCallback, Action errorCallback);
		void DeleteUserInventory();

	}
}
