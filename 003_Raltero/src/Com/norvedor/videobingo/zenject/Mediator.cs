/*
 * Base mediator with empty lifecycle hooks for subclasses to override. View assigns gameObject and
 * transform, and the helpers forward coroutines, instantiation and destruction to Unity.
 */
using System.Collections;
using UnityEngine;

namespace com.norvedor.videobingo.zenject
{
	public class Mediator : IMediator
	{
		public GameObject gameObject { get; set; }
		public Transform transform { get; set; }

		public virtual void OnInit ()
		{
		}

		public virtual void OnRegister ()
		{
		}

		public virtual void OnRemove ()
		{
		}

		public virtual void Cleanup ()
		{
		}

		public virtual void OnEnable ()
		{
		}

		public virtual void OnDisable ()
		{
		}

		protected void StartCoroutine (IEnumerator routine)
		{
			// Runs on the first MonoBehaviour found on gameObject, so SetMediator must have
			// assigned gameObject first.
			gameObject.GetComponent<MonoBehaviour>().StartCoroutine(routine);
		}

		protected T Instantiate<T> (T source) where T : UnityEngine.Object
		{
			return Object.Instantiate<T> (source);
		}

		protected void Destroy (Object obj)
		{
			Object.Destroy (obj);
		}
	}
}
