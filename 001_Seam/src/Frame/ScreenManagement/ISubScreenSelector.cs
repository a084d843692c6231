/*
 * Switches among subscreens under one parent. SetMasterData supplies the parent, the shared
 * elements, the subscreen list and the default id, and SubscreenChanged reports a change by id.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Frame.ScreenManagement
{
	public interface ISubScreenSelector : IDisposable
	{
		event Action<string> SubscreenChanged;

		void SetMasterData(Transform parentTransform, GameObject[] commonElements, List<SubscreenData> screens, string defaultScreenId);

		void SelectPreviousSubscreen();

		void SelectScreen(string id);

		string GetCurrentSubscreenId();

		bool IsAtDefaultSubscreen();
	}
}
