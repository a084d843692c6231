/*
 * Contract for a mediator tied to a Unity GameObject and Transform, with hooks for init,
 * registration, removal, cleanup, enabling and disabling.
 */
using UnityEngine;

namespace com.norvedor.videobingo.zenject
{
	public interface IMediator {
		GameObject gameObject{get; set;}
		Transform transform{get; set;}
		void OnInit ();
		void OnRegister();
		void OnRemove();
		void Cleanup();
		void OnEnable();
		void OnDisable();
	}
}
