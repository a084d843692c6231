/*
 * Handles a 3D press button. A mouse-down accepted by the event-system check plays "press" and
 * arms the pressed flag. The matching mouse-up raises DropButtonClicked and plays "release".
 * EnableButton toggles the collider and the material.
 */
using System;
using UnityEngine;

namespace Raltero.Modules.MillionaireMachine {
	public class MachineButton : MonoBehaviour {
		public Animator _animator;

		public Renderer ButtonRenderer;
		public GameObject FXParent;

		public Material ActiveMaterial;
		public Material InactiveMaterial;

		public Collider ButtonCollider;

		bool pressed;

		public event Action DropButtonClicked;

		void Start() {
			if ( FXParent != null) {
				FXParent.SetActive( true );
			}
		}

		void OnMouseDown() {
			// A press is ignored unless the event-system helper confirms this transform is being
			// touched.
			if ( !LegacyGamesHelpers.EventSystemIsTouching( transform ) ) return;

			_animator.SetTrigger( "press" );
			pressed = true;
		}

		void OnMouseUp() {
			// The pressed flag ensures a release only fires the click after a press that was
			// accepted on this button.
			if ( pressed ) {
				DropButtonClicked?.Invoke();
				_animator.SetTrigger( "release" );
				pressed = false;
			}
		}

		public void EnableButton( bool enable = true, bool grayOut = false ) {
			ButtonCollider.enabled = enable;
			if ( enable ) {
				ButtonRenderer.material = ActiveMaterial;
				return;
			}
			// Disabling without grayOut keeps whatever material is already on the button.
			if ( grayOut ) ButtonRenderer.material = InactiveMaterial;
		}
	}
}
