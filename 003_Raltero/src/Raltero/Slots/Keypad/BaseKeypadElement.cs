/*
 * Base for keypad elements: hiding and showing toggle the GameObject, while enable, disable and
 * update do nothing unless overridden.
 */
using UnityEngine;

namespace Raltero.Slots.Keypad
{
	public abstract class BaseKeypadElement : MonoBehaviour
	{
		public abstract KeypadElementID ID { get; }
		public virtual void Hide() => gameObject.SetActive(false);

		public virtual void Show() => gameObject.SetActive(true);
		public virtual void Enable() { }

		public virtual void Disable() { }

		public virtual void Update() { }
	}
}
