/*
 * A subscreen that can be shown, hidden and given its selector.
 */
using UnityEngine;

namespace Frame.ScreenManagement
{
	public interface ISubscreen
	{
		void SetPresenter(ISubScreenSelector presenter);

		void Show();

		void Hide();
	}
}
