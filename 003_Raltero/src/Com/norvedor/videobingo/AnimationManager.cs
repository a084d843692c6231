/*
 * Spawns prefab animations by name and tracks them until they finish. Initialize builds the name
 * lookup from the inspector list and subscribes to the pause and resume signals, so it must run
 * before any LoadAnimation call. Each LoadAnimation overload instantiates and scales the prefab
 * through InitAnimation. It then records an AnimVO in _CurrAnimList holding the Animator, the two
 * flags and the callback. When an animator state exits, OnExit passes the Animator's GameObject to
 * OnAnimationComplete, which fires the stored callback once and destroys the object if it is
 * destructible. Dispose destroys what is still tracked, clears the lookups and unsubscribes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Tracked entry for one spawned animation. isCallbackTriggered lets OnAnimationComplete fire a
    /// callback at most once, and the base triggerCallback only sets that flag.
    /// </summary>
    [Serializable]
    public class AnimVO : IAnimationInfo
    {	
		public bool IsDestructible { get; set; } 
		public bool IsInterruptable { get; set; }
		public string name { get; set;}
		public Animator animator { get; set; }
		public bool isCallbackTriggered { get; set; }  
		public virtual void triggerCallback()
        {
            isCallbackTriggered = true;
        }
    }
    
    /// <summary>
    /// Runs its parameterless callback after the base sets the flag; with a null callback the entry
    /// is only marked as triggered.
    /// </summary>
    public class AnimVOWithCallback : AnimVO
    {
        public Action callback { get; set; }
        public override void triggerCallback ()
        {
            base.triggerCallback ();
            if(callback != null)
            {
                callback();
            }
        }
    }

    /// <summary>
    /// The new callback hides the inherited Action, so base.triggerCallback runs the inherited one
    /// only if it was set through a base-typed reference. LoadAnimation&lt;T&gt; sets only this
    /// Action&lt;T&gt;, which receives arg.
    /// </summary>
    public class AnimVOWithCallbackArgs<T> : AnimVOWithCallback
    {
        public T arg { get; set; }
        public new Action<T> callback { get; set; }
        public override void triggerCallback()
        {
            base.triggerCallback();
            if (callback != null)
            {
                callback(arg);
            }
        }
    }

    /// <summary>
    /// Derives straight from AnimVO, so it carries only the two-argument callback, called with arg1
    /// and arg2.
    /// </summary>
    public class AnimVOWithCallbackArgs<T, U> : AnimVO
    {
    	public T arg1 { get; set; }
        public U arg2 { get; set; }
        public Action<T, U> callback { get; set; }
        public override void triggerCallback ()
        {
            base.triggerCallback ();
            if(callback != null)
            {
                callback(arg1, arg2);
            }
        }
    }

    /// <summary>
    /// Inspector entry that maps a name to a prefab. Both flags default to true, so an entry is
    /// paused by the pause signal and destroyed on completion unless they are unticked.
    /// </summary>
    [Serializable]
    public class AnimationInfo
    {
        public string _AnimName;
        public GameObject _AnimPrefab;
        public bool _IsDestructible = true;
        public bool _IsInterruptible = true;
    }

    public class AnimationManager : VBMonoBehaviour, IAnimationEvent , IInitializable, IDisposable
    {
        #region Injection
		[Inject] public PauseViewSignal pauseViewSignal { get; set; }
		[Inject] public ResumeViewSignal resumeViewSignal { get; set; }
		#endregion

		[Inject]
		private CommonGameObjectRefs commonGameObjectRefs;

        /// <summary>
        /// Animations currently alive, in load order. An entry leaves only through
        /// OnAnimationComplete, RemoveAnimation or Dispose.
        /// </summary>
        private List<AnimVO> _CurrAnimList = new List<AnimVO>();

        public List<AnimationInfo> _GlobalAnimations;

        private Dictionary<string, AnimationInfo> _Anims;

		#region Interface Methods
		public void Initialize ()
	    {
	        _Anims = new Dictionary<string, AnimationInfo>();
	        // Entries with an empty name are skipped. A repeated name makes Dictionary.Add throw,
	        // which ends Initialize before the signal listeners are added.
	        for (int animationIndex = 0; animationIndex < _GlobalAnimations.Count; animationIndex++)
	        {
	            if (_GlobalAnimations[animationIndex]._AnimName != "")
                {
	                _Anims.Add(_GlobalAnimations[animationIndex]._AnimName, _GlobalAnimations[animationIndex]);
	            }
	        }
	        pauseViewSignal.AddListener(OnPauseGame);
			resumeViewSignal.AddListener(OnResumeGame);
	    }

		public void Dispose()
		{
		    // Destroys the GameObject carrying each Animator. That can be a child of the spawned
		    // prefab, since the Animator is found with GetComponentInChildren.
		    for (int index = 0; index < _CurrAnimList.Count; index++)
		    {
		        AnimVO animVO = _CurrAnimList[index];
		        if (animVO.animator != null)
		        {
		            Destroy(animVO.animator.gameObject);
		        }
		    }

		    _CurrAnimList.Clear();
            // Emptying _GlobalAnimations means a later Initialize on this instance builds an empty
            // lookup.
            _GlobalAnimations.Clear();

            // Null-conditional because Dispose can run when Initialize never built _Anims.
            _Anims?.Clear();

		    pauseViewSignal.RemoveListener(OnPauseGame);
            resumeViewSignal.RemoveListener(OnResumeGame);
        }
		#endregion

		private GameObject InitAnimation(string animName, Transform parent)
        {
            var viewRoot =  commonGameObjectRefs.GetRoot().transform;
            // On an unknown name this returns null, and every LoadAnimation overload then returns
            // null.
            if(!_Anims.ContainsKey(animName))
            {
                Debug.LogError("Animation " + animName + " NOT FOUND!");
                return null;
            }
            GameObject newAnimation = Instantiate(_Anims[animName]._AnimPrefab);
            // Inverts the view root's scale so the prefab keeps its own size under a parent scaled
            // like the root. With root scale (2,2,2) and prefab scale (1,1,1), the local scale
            // becomes (0.5,0.5,0.5), which gives world scale 1 under that parent.
            Vector3 parentScale = new Vector3(1 / viewRoot.transform.localScale.x * newAnimation.transform.localScale.x, 
                1 / viewRoot.transform.localScale.y * newAnimation.transform.localScale.y, 
                1 / viewRoot.transform.localScale.z * newAnimation.transform.localScale.z);
            // With no parent the object stays at the scene's top level, so the zeroed local
            // position is the world origin.
            if(parent != null)
            {
                newAnimation.transform.parent = parent;
            }
            newAnimation.transform.localPosition = Vector3.zero;
            newAnimation.transform.localScale = parentScale;

            return newAnimation;
        }

        public GameObject LoadAnimation<T, U>(string animName, Transform parent, Action<T, U> callback, T arg1, U arg2, 
            float speed, float scaleMultiplier)
        {
			GameObject newAnimation = InitAnimation(animName, parent);
			if(newAnimation == null)
            {
                return null;
            }
			// A multiplier of 0 is taken as 1 so the animation is not collapsed. A value of 0.5
			// halves the scale InitAnimation set, and negative values pass through unchanged.
			if(scaleMultiplier == 0)
            {
                scaleMultiplier = 1.0f;
            }
            newAnimation.transform.localScale = newAnimation.transform.localScale * scaleMultiplier;
            AnimVOWithCallbackArgs<T, U> animVO = new AnimVOWithCallbackArgs<T, U>();
            animVO.name = animName;
            // Finds the first Animator in the hierarchy, root included. Its GameObject is the key
            // that OnAnimationComplete and RemoveAnimation match against.
            animVO.animator = newAnimation.GetComponentInChildren<Animator>();
            // Animations without an Animator are still tracked; PauseAnimations, OnAnimationComplete,
            // RemoveAnimation and Dispose skip them.
            if(animVO.animator != null)
            {
                // Resuming in PauseAnimations sets interruptible animators back to 1, not to this
                // speed, so a custom speed lasts only until the first pause.
                animVO.animator.speed = speed;
            }
            // The name is known to exist here, because InitAnimation already returned null for
            // unknown names.
            animVO.IsDestructible = _Anims[animName]._IsDestructible;
            animVO.IsInterruptable = _Anims[animName]._IsInterruptible;
            animVO.callback = callback;
            animVO.arg1 = arg1;
            animVO.arg2 = arg2;

            _CurrAnimList.Add(animVO);

            return newAnimation;
        }
        public GameObject LoadAnimation<T>(string animName, Transform parent, Action<T> callback, T arg, 
            float speed, float scaleMultiplier)
        {
            GameObject newAnimation = InitAnimation(animName, parent);
            if (newAnimation == null)
            {
                return null;
            }
            if (scaleMultiplier == 0)
            {
                scaleMultiplier = 1.0f;
            }
            newAnimation.transform.localScale = newAnimation.transform.localScale * scaleMultiplier;
            AnimVOWithCallbackArgs<T> animVO = new AnimVOWithCallbackArgs<T>();
            animVO.name = animName;
            animVO.animator = newAnimation.GetComponentInChildren<Animator>();
            if (animVO.animator != null)
            {
                animVO.animator.speed = speed;
            }
            animVO.IsDestructible = _Anims[animName]._IsDestructible;
            animVO.IsInterruptable = _Anims[animName]._IsInterruptible;
            animVO.callback = callback;
            animVO.arg = arg;

            _CurrAnimList.Add(animVO);
            return newAnimation;
        }
        /// <summary>
        /// Follows the same steps as the generic overloads, with speed and scale defaulting to 1.
        /// </summary>
        public GameObject LoadAnimation(string animName, Transform parent, Action callback, float speed = 1f, float scaleMultiplier = 1f)
        {
            GameObject newAnimation = InitAnimation(animName, parent);
            if (newAnimation == null)
            {
                return null;
            }
            if (scaleMultiplier == 0)
            {
                scaleMultiplier = 1.0f;
            }
            newAnimation.transform.localScale = newAnimation.transform.localScale * scaleMultiplier;
            AnimVOWithCallback animVO = new AnimVOWithCallback();
            animVO.name = animName;
            animVO.animator = newAnimation.GetComponentInChildren<Animator>();
            if (animVO.animator != null)
            {
                animVO.animator.speed = speed;
            }
            animVO.IsDestructible = _Anims[animName]._IsDestructible;
            animVO.IsInterruptable = _Anims[animName]._IsInterruptible;
            animVO.callback = callback;

            _CurrAnimList.Add(animVO);
            return newAnimation;
        }

		public void OnPauseGame()
        {
            PauseAnimations(true);
		}

        public void OnResumeGame()
        {
            PauseAnimations(false);
		}

		/// <summary>
		/// Only interruptible entries are touched, so non-interruptible animations keep playing
		/// through a pause.
		/// </summary>
		public void PauseAnimations(bool pause)
        {
            foreach (AnimVO anim in _CurrAnimList)
            {
                if(anim.IsInterruptable && anim.animator != null)
                {
                    anim.animator.speed = pause ? 0.0f : 1.0f;
                }
            }
        }

        /// <summary>
        /// Stops at the first tracked entry whose Animator GameObject matches. Non-destructible
        /// entries stay tracked and their callback does not fire. The callback runs before Destroy,
        /// and the break after RemoveAt avoids reading shifted indices.
        /// </summary>
        public void OnAnimationComplete(GameObject animObject)
        {
            for (int i = 0; i < _CurrAnimList.Count; i++)
            {
                if (_CurrAnimList[i].animator != null && animObject == _CurrAnimList[i].animator.gameObject &&
                    _CurrAnimList[i].IsDestructible)
                {
                    if (!_CurrAnimList[i].isCallbackTriggered)
                    {
                        _CurrAnimList[i].triggerCallback();
                    }
                    Destroy(animObject);
                    _CurrAnimList.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Drops a matching animation early, ignoring IsDestructible and never firing its callback.
        /// </summary>
        public void RemoveAnimation(GameObject animObject)
        {
            for (int i = 0; i < _CurrAnimList.Count; i++)
            {
                if (_CurrAnimList[i].animator != null && animObject == _CurrAnimList[i].animator.gameObject)
                {
                    Destroy(animObject);
                    _CurrAnimList.RemoveAt(i);
                    break;
                }
            }
        }
        /// <summary>
        /// Counts tracked entries, paused ones included. With null it reports whether anything is
        /// tracked; otherwise it reports whether any entry has exactly that name.
        /// </summary>
        public bool IsPlaying(string animationName = null)
        {
            if(animationName == null)
            {
                return _CurrAnimList.Count > 0;
            }
            for (int i = 0; i < _CurrAnimList.Count; i++)
            {
                if (_CurrAnimList[i].name == animationName)
                {
                    return true;
                }
            }
            return false;
        }

        public void OnEnter(Animator animator)
        {
		}

        /// <summary>
        /// Any state exit counts as completion, so an animator whose controller moves through
        /// several states ends on its first exit.
        /// </summary>
        public void OnExit(Animator animator)
        {
            OnAnimationComplete(animator.gameObject);
        }
    }
}
