// Stand-in for UnityEngine (Unity engine) animation: Animator, AnimatorStateInfo, RuntimeAnimatorController,
// StateMachineBehaviour, AnimationClip, Animation, AnimationState, AnimationEvent, AnimationCurve, Keyframe.
// Animators keep parameter values and run a plain model of their states (see Animator); nothing is animated on screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }

    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
        public float defaultFloat;
        public int defaultInt;
        public bool defaultBool;
        public int nameHash => Animator.StringToHash(name);
    }

    public struct AnimatorStateInfo
    {
        internal int m_FullPath;
        internal int m_ShortName;
        internal float m_NormalizedTime;
        internal float m_Length;
        internal float m_Speed;
        internal bool m_Loop;
        internal int m_Tag;

        public int fullPathHash => m_FullPath;
        public int shortNameHash => m_ShortName;
        public int nameHash => m_FullPath;
        public float normalizedTime => m_NormalizedTime;
        public float length => m_Length;
        public float speed => m_Speed;
        public bool loop => m_Loop;
        public int tagHash => m_Tag;

        public bool IsTag(string tag) => Animator.StringToHash(tag) == m_Tag;

        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return hash == m_FullPath || hash == m_ShortName;
        }
    }

    /// <summary>The controller asset: its parameters and its clips (states and behaviours: see Animator).</summary>
    public class RuntimeAnimatorController : Object
    {
        // Stand-in: what the controller asset holds, filled by whoever builds the controller.
        public List<AnimatorControllerParameter> parameters = new List<AnimatorControllerParameter>();
        public List<AnimationClip> clips = new List<AnimationClip>();

        public AnimationClip[] animationClips => clips.ToArray();
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<string, AnimationClip> _overrides = new Dictionary<string, AnimationClip>();

        public AnimatorOverrideController() { }

        public AnimatorOverrideController(RuntimeAnimatorController controller)
        {
            runtimeAnimatorController = controller;
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>
        /// Overrides are only stored. The Animator never reads them, and animationClips comes from
        /// this object's own clips list, not from the wrapped controller. Unity plays the override
        /// clips in place of the originals.
        /// </summary>
        public AnimationClip this[string name]
        {
            get { return _overrides.TryGetValue(name, out var clip) ? clip : null; }
            set { _overrides[name] = value; }
        }
    }

    public class Avatar : Object { }

    public class StateMachineBehaviour : ScriptableObject
    {
        /// <summary>Stand-in: the name of the state this behaviour sits on (set by the prefab data).</summary>
        [SerializeField] internal string m_State;

        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }

        /// <summary>
        /// The Animator here calls only the three-argument OnStateEnter, OnStateUpdate and
        /// OnStateExit. Unity also calls these playable overloads, and OnStateMachineEnter and
        /// OnStateMachineExit are never called here.
        /// </summary>
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex,
            Animations.AnimatorControllerPlayable controller) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex,
            Animations.AnimatorControllerPlayable controller) { }
    }

    /// <summary>
    /// Stand-in: a state of the animator's controller, as a prefab lists it in the Animator's <c>m_States</c>
    /// (the first is the default state). A state runs <c>length</c> seconds, then (unless it loops) goes on to
    /// <c>next</c> (else the default state). <c>when</c> names what enters it: a trigger, or "Param=value" for an int or
    /// bool parameter set to that value (bools as true/false); without it, the trigger of its own name.
    /// </summary>
    [Serializable]
    public class AnimatorStateData
    {
        public string name;
        public string tag;
        public string when;
        public string next;
        public float length = 1f;
        public bool loop;
        public List<AnimationEvent> events = new List<AnimationEvent>();
    }

    /// <summary>
    /// A plain model of the controller: Play/CrossFade enter the named state at once; SetTrigger("X") enters
    /// the state listed with when "X" (else a state "X") at the animator's next update (one trigger per update, in
    /// the order set; ResetTrigger cancels one still pending); SetInteger/SetBool do the same for a state listed
    /// with when "Param=value". A state runs its length (1 s unless <c>m_States</c> says otherwise): each frame its
    /// normalizedTime advances, its animation events are sent to the GameObject and OnStateUpdate runs; once
    /// normalizedTime passes 1 a non-looping state exits to its next state, else the default state (or no state). Entering/leaving
    /// calls OnStateEnter/OnStateExit of the behaviours on that state: a prefab lists them in <c>m_Behaviours</c>,
    /// each naming its state in <c>m_State</c>; each Animator works on its own copies of them. Active enabled
    /// animators update once per frame after the scripts' Update (EngineLoop), entering the default state first.
    /// </summary>
    public class Animator : Behaviour
    {
        [SerializeField] internal List<AnimatorStateData> m_States;
        [SerializeField] internal List<StateMachineBehaviour> m_Behaviours;
        private static readonly List<Animator> s_All = new List<Animator>();
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Animator, StateMachineBehaviour[]> s_Live =
            new System.Runtime.CompilerServices.ConditionalWeakTable<Animator, StateMachineBehaviour[]>();
        private readonly Dictionary<int, float> _floats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> _ints = new Dictionary<int, int>();
        private readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        private readonly List<int> _triggers = new List<int>();
        private AnimatorStateInfo _state;
        private bool _started;

        public Animator() { s_All.Add(this); }

        public float speed { get; set; } = 1f;
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        /// <summary>
        /// This value is only stored: nothing here moves the GameObject, while Unity applies root
        /// motion when this is set.
        /// </summary>
        public bool applyRootMotion { get; set; }
        public bool keepAnimatorStateOnDisable { get; set; }
        public Avatar avatar { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public int layerCount => runtimeAnimatorController != null ? 1 : 0;

        public AnimatorControllerParameter[] parameters =>
            runtimeAnimatorController != null ? runtimeAnimatorController.parameters.ToArray() : new AnimatorControllerParameter[0];

        public int parameterCount => parameters.Length;

        public AnimatorControllerParameter GetParameter(int index) => parameters[index];

        /// <summary>CRC-32 of the name, so the same name always gives the same id.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? string.Empty))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id) { if (!_triggers.Contains(id)) _triggers.Add(id); }
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => _triggers.Remove(id);
        /// <summary>Stand-in: whether a trigger is set and not yet used or reset.</summary>
        public bool IsTriggerSet(string name) => _triggers.Contains(StringToHash(name));

        public void SetBool(string name, bool value)
        {
            _bools[StringToHash(name)] = value;
            Condition(name + "=" + (value ? "true" : "false"));
        }
        /// <summary>
        /// The hashed overloads of SetBool and SetInteger only store the value. Only the string
        /// overloads can set off a state listed with a matching when.
        /// </summary>
        public void SetBool(int id, bool value) => _bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => _bools.TryGetValue(id, out var v) ? v : Default(id).defaultBool;

        public void SetInteger(string name, int value)
        {
            _ints[StringToHash(name)] = value;
            Condition(name + "=" + value);
        }

        /// <summary>A parameter value that a listed state is entered on works as that state's trigger.</summary>
        private void Condition(string when)
        {
            if (m_States != null && m_States.Any(s => s.when == when))
                SetTrigger(when);
        }
        public void SetInteger(int id, int value) => _ints[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => _ints.TryGetValue(id, out var v) ? v : Default(id).defaultInt;

        public void SetFloat(string name, float value) => _floats[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => _floats[id] = value;
        /// <summary>
        /// dampTime and deltaTime are ignored, so the value is set at once, while Unity eases
        /// toward it over dampTime.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => _floats.TryGetValue(id, out var v) ? v : Default(id).defaultFloat;

        private AnimatorControllerParameter Default(int id) =>
            parameters.FirstOrDefault(p => p.nameHash == id) ?? new AnimatorControllerParameter();

        public bool HasState(int layerIndex, int stateID) => _state.m_ShortName == stateID || Find(stateID) != null;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Play(StringToHash(stateName), layer, normalizedTime);

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            _started = true;
            EnterState(stateNameHash, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
        }

        /// <summary>
        /// The layer argument is ignored and the state is entered at once, with no blending. Unity
        /// fades into the state over the given duration.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = 0f) =>
            Play(stateName, layer, normalizedTimeOffset);

        /// <summary>
        /// fixedTimeOffset is dropped as well, so the state always starts at normalizedTime 0.
        /// </summary>
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) =>
            Play(stateName, layer, 0f);

        private AnimatorStateData Find(int hash) => m_States?.FirstOrDefault(s => StringToHash(s.name) == hash);

        /// <summary>The state a trigger (or parameter value) enters.</summary>
        private int Target(int trigger)
        {
            var data = m_States?.FirstOrDefault(s => StringToHash(s.when ?? s.name) == trigger);
            return data != null ? StringToHash(data.name) : trigger;
        }

        private StateMachineBehaviour[] Live => s_Live.GetValue(this, a =>
            (a.m_Behaviours ?? new List<StateMachineBehaviour>()).Select(b => Instantiate(b)).ToArray());

        private IEnumerable<StateMachineBehaviour> On(int hash) => Live.Where(b => StringToHash(b.m_State) == hash).ToList();

        /// <summary>Leaves the current state (exit callbacks) and enters the given one (0: no state).</summary>
        private void EnterState(int hash, float normalizedTime)
        {
            var previous = _state;
            if (previous.m_ShortName != 0)
                foreach (var behaviour in On(previous.m_ShortName))
                    behaviour.OnStateExit(this, previous, 0);
            var data = Find(hash);
            _state = hash == 0 ? default : new AnimatorStateInfo
            {
                m_FullPath = hash, m_ShortName = hash, m_NormalizedTime = normalizedTime, m_Speed = speed,
                m_Length = data != null ? data.length : 1f, m_Loop = data != null && data.loop, m_Tag = StringToHash(data?.tag)
            };
            if (hash != 0)
                foreach (var behaviour in On(hash))
                    behaviour.OnStateEnter(this, _state, 0);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => _state;
        /// <summary>
        /// No transitions are modelled, so there is never a next state and IsInTransition is always
        /// false. Unity reports the state being blended into.
        /// </summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        public bool IsInTransition(int layerIndex) => false;

        public T GetBehaviour<T>() where T : StateMachineBehaviour => GetBehaviours<T>().FirstOrDefault();

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour => Live.OfType<T>().ToArray();

        /// <summary>Clears the parameters and the current state, as rebinding to the controller's defaults does.</summary>
        public void Rebind()
        {
            _floats.Clear();
            _ints.Clear();
            _bools.Clear();
            _triggers.Clear();
            _state = default;
            _started = false;
        }

        /// <summary>
        /// These are empty: playback of recorded frames is not modelled, unlike in Unity.
        /// </summary>
        public void StopPlayback() { }
        public void StartPlayback() { }

        /// <summary>Updates every active enabled animator (the frame loop calls this after the scripts' Update).</summary>
        internal static void UpdateAll(float deltaTime)
        {
            s_All.RemoveAll(a => IsNull(a));
            foreach (var animator in s_All.ToList())
                if (!IsNull(animator) && animator.isActiveAndEnabled)
                    animator.Update(deltaTime);
        }

        /// <summary>One animator step: default state, a pending trigger's state, then time, events, OnStateUpdate and the end.</summary>
        public void Update(float deltaTime)
        {
            int home = m_States != null && m_States.Count > 0 ? StringToHash(m_States[0].name) : 0;
            if (!_started)
            {
                _started = true;
                if (_state.m_ShortName == 0 && home != 0)
                    EnterState(home, 0f);
            }
            if (_triggers.Count > 0)
            {
                int target = Target(_triggers[0]);
                _triggers.RemoveAt(0);
                if (target != _state.m_ShortName || Find(target) == null)
                    EnterState(target, 0f);
            }
            if (_state.m_ShortName == 0)
                return;
            float before = _state.m_NormalizedTime * _state.m_Length;
            if (_state.m_Length > 0f)
                _state.m_NormalizedTime += deltaTime * speed / _state.m_Length;
            else
                _state.m_NormalizedTime = 1f;
            float now = _state.m_NormalizedTime * _state.m_Length;
            int current = _state.m_ShortName;
            foreach (var e in Find(current)?.events ?? new List<AnimationEvent>())
                if ((e.time > before || e.time == 0f && before == 0f) && e.time <= now)
                    gameObject.SendMessage(e.functionName, string.IsNullOrEmpty(e.stringParameter) ? null : e.stringParameter, SendMessageOptions.DontRequireReceiver);
            if (_state.m_ShortName != current)
                return;
            foreach (var behaviour in On(current))
                behaviour.OnStateUpdate(this, _state, 0);
            int next = Find(current)?.next is string name ? StringToHash(name) : home;
            // A state that does not loop leaves on its own when its time runs out. Unity leaves a
            // state only through transitions defined in the controller.
            if (_state.m_ShortName == current && !_state.m_Loop && _state.m_NormalizedTime >= 1f && current != next)
                EnterState(next, 0f);
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
        public float floatParameter;
        public int intParameter;
        public Object objectReferenceParameter;
    }

    public class AnimationClip : Object
    {
        private readonly List<AnimationEvent> _events = new List<AnimationEvent>();
        private readonly List<(string path, Type type, string property, AnimationCurve curve)> _curves =
            new List<(string, Type, string, AnimationCurve)>();
        private float _length;

        public bool legacy { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }

        /// <summary>The set length, or else the last key time of the curves.</summary>
        public float length
        {
            get
            {
                if (_length > 0f || _curves.Count == 0)
                    return _length;
                return _curves.Max(c => c.curve.length > 0 ? c.curve[c.curve.length - 1].time : 0f);
            }
            set { _length = value; }
        }

        public AnimationEvent[] events
        {
            get { return _events.ToArray(); }
            set { _events.Clear(); if (value != null) _events.AddRange(value); }
        }

        public void AddEvent(AnimationEvent evt) => _events.Add(evt);

        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            _curves.RemoveAll(c => c.path == relativePath && c.type == type && c.property == propertyName);
            if (curve != null)
                _curves.Add((relativePath, type, propertyName, curve));
        }

        public void ClearCurves() => _curves.Clear();

        /// <summary>Applies the Transform curves at the given time to the object (and its named children).</summary>
        public void SampleAnimation(GameObject go, float time)
        {
            foreach (var c in _curves)
            {
                // Only Transform curves are applied and curves on other types are skipped, while
                // Unity samples every bound property.
                if (c.type != typeof(Transform))
                    continue;
                var t = string.IsNullOrEmpty(c.path) ? go.transform : go.transform.Find(c.path);
                if (t == null)
                    continue;
                float v = c.curve.Evaluate(time);
                var dot = c.property.LastIndexOf('.');
                string prop = dot < 0 ? c.property : c.property.Substring(0, dot);
                string axis = dot < 0 ? "" : c.property.Substring(dot + 1);
                switch (prop)
                {
                    case "localPosition":
                    case "m_LocalPosition":
                        t.localPosition = SetAxis(t.localPosition, axis, v);
                        break;
                    case "localScale":
                    case "m_LocalScale":
                        t.localScale = SetAxis(t.localScale, axis, v);
                        break;
                    case "localRotation":
                    case "m_LocalRotation":
                        var q = t.localRotation;
                        if (axis == "x") q.x = v; else if (axis == "y") q.y = v; else if (axis == "z") q.z = v; else if (axis == "w") q.w = v;
                        t.localRotation = q;
                        break;
                    case "localEulerAngles":
                    case "localEulerAnglesRaw":
                        t.localEulerAngles = SetAxis(t.localEulerAngles, axis, v);
                        break;
                }
            }
        }

        private static Vector3 SetAxis(Vector3 v, string axis, float value)
        {
            if (axis == "x") v.x = value; else if (axis == "y") v.y = value; else if (axis == "z") v.z = value;
            return v;
        }
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float time;
        public float speed = 1f;
        public float weight;
        public bool enabled;
        public WrapMode wrapMode;
        public float length => clip != null ? clip.length : 0f;
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    /// <summary>Stand-in: a clip of a legacy Animation as a prefab lists it in the component's <c>m_Clips</c>.</summary>
    [Serializable]
    public class AnimationClipData
    {
        public string name;
        public float length;
        public bool loop;
        public List<AnimationEvent> events = new List<AnimationEvent>();
    }

    /// <summary>
    /// Legacy animation component: a named set of clips, one playing at a time (a prefab lists its clips in
    /// <c>m_Clips</c>). Active enabled components update once per frame after the animators: the playing clip's
    /// time advances, its events are sent to the GameObject, and a clip that does not loop stops at its end.
    /// </summary>
    public class Animation : Behaviour, IEnumerable
    {
        [SerializeField] internal List<AnimationClipData> m_Clips;
        private static readonly List<Animation> s_All = new List<Animation>();
        private readonly List<AnimationState> _listed = new List<AnimationState>();
        private bool _clipsAdded;
        private AnimationState _playing;

        public Animation() { s_All.Add(this); }

        /// <summary>The clips, the prefab's listed ones first added.</summary>
        private List<AnimationState> _states
        {
            get
            {
                if (_clipsAdded) return _listed;
                _clipsAdded = true;
                foreach (var data in m_Clips ?? new List<AnimationClipData>())
                {
                    var listed = new AnimationClip { name = data.name, length = data.length, wrapMode = data.loop ? WrapMode.Loop : WrapMode.Default };
                    listed.events = data.events.ToArray();
                    _listed.Add(new AnimationState { clip = listed, name = data.name, wrapMode = listed.wrapMode });
                }
                return _listed;
            }
        }

        /// <summary>Updates every active enabled Animation (the frame loop calls this after the animators).</summary>
        internal static void UpdateAll(float deltaTime)
        {
            s_All.RemoveAll(a => IsNull(a));
            foreach (var animation in s_All.ToList())
                if (!IsNull(animation) && animation.isActiveAndEnabled && animation._playing != null)
                    animation.Update(deltaTime);
        }

        private void Update(float deltaTime)
        {
            var state = _playing;
            float before = state.time;
            state.time += deltaTime * state.speed;
            foreach (var e in state.clip?.events ?? new AnimationEvent[0])
                if ((e.time > before || e.time == 0f && before == 0f) && e.time <= state.time && _playing == state)
                    gameObject.SendMessage(e.functionName, string.IsNullOrEmpty(e.stringParameter) ? null : e.stringParameter, SendMessageOptions.DontRequireReceiver);
            // Every wrap mode other than Loop stops the clip at its end, so PingPong and
            // ClampForever act like Once here, unlike in Unity.
            if (_playing == state && state.wrapMode != WrapMode.Loop && state.time >= state.length)
                Stop();
        }

        public AnimationClip clip { get; set; }
        /// <summary>
        /// This value is only stored: nothing here starts a clip when the component becomes active,
        /// as Unity does.
        /// </summary>
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying => _playing != null;

        public AnimationState this[string name] => _states.FirstOrDefault(s => s.name == name);

        public int GetClipCount() => _states.Count;

        public void AddClip(AnimationClip clip, string newName)
        {
            _states.RemoveAll(s => s.name == newName);
            _states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default });
        }

        public void RemoveClip(string clipName) => _states.RemoveAll(s => s.name == clipName);

        public bool Play()
        {
            if (clip == null)
                return false;
            var state = _states.FirstOrDefault(s => s.clip == clip);
            if (state == null)
            {
                AddClip(clip, clip.name);
                state = _states[_states.Count - 1];
            }
            return Play(state);
        }

        public bool Play(string animation) => Play(this[animation]);

        private bool Play(AnimationState state)
        {
            if (state == null)
                return false;
            _playing = state;
            state.enabled = true;
            state.time = 0f;
            state.weight = 1f;
            return true;
        }

        /// <summary>
        /// fadeLength is ignored, so the clip starts at once with full weight, while Unity fades it
        /// in over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f) => Play(animation);

        public bool IsPlaying(string name) => _playing != null && _playing.name == name;

        public void Stop()
        {
            if (_playing != null)
                _playing.enabled = false;
            _playing = null;
        }

        public void Stop(string name)
        {
            if (IsPlaying(name))
                Stop();
        }

        public void Rewind()
        {
            foreach (var s in _states)
                s.time = 0f;
        }

        public void Sample()
        {
            if (_playing != null && _playing.clip != null)
                _playing.clip.SampleAnimation(gameObject, _playing.time);
        }

        public IEnumerator GetEnumerator() => _states.GetEnumerator();
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    /// <summary>Keys joined by cubic Hermite segments (the keys' tangents); clamped outside the keys.</summary>
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private List<Keyframe> _keys = new List<Keyframe>(); // read from prefab data as "_keys": [ {"time":0,"value":0}, ... ]

        public AnimationCurve() { }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }

        public Keyframe[] keys
        {
            get { return _keys.ToArray(); }
            set
            {
                _keys = value != null ? new List<Keyframe>(value) : new List<Keyframe>();
                _keys.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }

        public int length => _keys.Count;

        public Keyframe this[int index] => _keys[index];

        public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));

        public int AddKey(Keyframe key)
        {
            if (_keys.Any(k => k.time == key.time))
                return -1;
            int i = 0;
            while (i < _keys.Count && _keys[i].time < key.time)
                i++;
            _keys.Insert(i, key);
            return i;
        }

        public int MoveKey(int index, Keyframe key)
        {
            _keys.RemoveAt(index);
            return AddKey(key);
        }

        public void RemoveKey(int index) => _keys.RemoveAt(index);

        public float Evaluate(float time)
        {
            if (_keys.Count == 0)
                return 0f;
            var first = _keys[0];
            var last = _keys[_keys.Count - 1];
            if (_keys.Count == 1)
                return first.value;
            float span = last.time - first.time;
            if (span > 0f && (time < first.time || time > last.time))
            {
                if (time > last.time && (postWrapMode == WrapMode.Loop))
                    time = first.time + Mathf.Repeat(time - first.time, span);
                else if (time > last.time && postWrapMode == WrapMode.PingPong)
                    time = first.time + Mathf.PingPong(time - first.time, span);
                else if (time < first.time && preWrapMode == WrapMode.Loop)
                    time = first.time + Mathf.Repeat(time - first.time, span);
                else if (time < first.time && preWrapMode == WrapMode.PingPong)
                    time = first.time + Mathf.PingPong(time - first.time, span);
            }
            if (time <= first.time)
                return first.value;
            if (time >= last.time)
                return last.value;

            int i = 1;
            while (_keys[i].time < time)
                i++;
            var k0 = _keys[i - 1];
            var k1 = _keys[i];
            float dt = k1.time - k0.time;
            if (dt <= 0f)
                return k1.value;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
                return k0.value;
            float t = (time - k0.time) / dt;
            float t2 = t * t;
            float t3 = t2 * t;
            float h00 = 2 * t3 - 3 * t2 + 1;
            float h10 = t3 - 2 * t2 + t;
            float h01 = -2 * t3 + 3 * t2;
            float h11 = t3 - t2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float tangent = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value) =>
            new AnimationCurve(new Keyframe(timeStart, value), new Keyframe(timeEnd, value));
    }
}

namespace UnityEngine.Animations
{
    public struct AnimatorControllerPlayable { }
}
