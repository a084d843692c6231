/*
 * Wraps one Animator under a string ID so sequence code can drive its parameters by view ID. An
 * injected registry receives the view in Start and gets it back in OnDestroy, and every setter
 * passes straight through to the Animator.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Animation.AnimatedViews
{
	public class AnimatedView : MonoBehaviour, IAnimatedView
	{
		[SerializeField]
		private string id;
		[SerializeField]
		private Animator animator;

		IAnimatedViewsRegistry registry;

		public string ID { get { return id; } }

		/// <summary>
		/// Lets code that adds this component at runtime supply the ID and Animator. Call it before
		/// Start so that registration uses this ID.
		/// </summary>
		public void Construct(string id, Animator animator)
		{
			this.id = id;
			this.animator = animator;
		}

		[Inject]
		public void SetDependencies(IAnimatedViewsRegistry registry)
		{
			this.registry = registry;
		}

		public void Awake()
		{
			// Falls back to the first Animator found on this object or its children when none was
			// assigned in the inspector.
			if (animator == null)
			{
				animator = GetComponentInChildren<Animator>();
			}
		}

		public void Start()
		{
			if (registry != null)
			{
				registry.Register(this);
			}
		}

		public void OnDestroy()
		{
			if (registry != null)
			{
				registry.Deregister(this);
			}
		}

		public void SetTrigger(int triggerHash)
		{
			animator.SetTrigger(triggerHash);
		}

		public void SetTrigger(string triggerName)
		{
			animator.SetTrigger(triggerName);
		}

		public void SetBool(int parameterHash, bool value)
		{
			animator.SetBool(parameterHash, value);
		}

		public void SetBool(string parameterName, bool value)
		{
			animator.SetBool(parameterName, value);
		}

		public void SetInt(int parameterHash, int value)
		{
			animator.SetInteger(parameterHash, value);
		}

		public void SetInt(string parameterName, int value)
		{
			animator.SetInteger(parameterName, value);
		}

		public void SetFloat(int parameterHash, float value)
		{
			animator.SetFloat(parameterHash, value);
		}

		public void SetFloat(string parameterName, float value)
		{
			animator.SetFloat(parameterName, value);
		}
	}
}
