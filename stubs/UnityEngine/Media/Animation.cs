// Stand-in for UnityEngine (Unity engine) animation: Animator, AnimatorStateInfo, RuntimeAnimatorController,
// StateMachineBehaviour, AnimationClip, Animation, AnimationState, AnimationEvent, AnimationCurve, Keyframe.
// Animators keep parameter values and the current state; nothing is animated on screen.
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

    /// <summary>The controller asset: its parameters, the states' behaviours and its clips.</summary>
    public class RuntimeAnimatorController : Object
    {
        // Stand-in: what the controller asset holds, filled by whoever builds the controller.
        public List<AnimatorControllerParameter> parameters = new List<AnimatorControllerParameter>();
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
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

        public AnimationClip this[string name]
        {
            get { return _overrides.TryGetValue(name, out var clip) ? clip : null; }
            set { _overrides[name] = value; }
        }
    }

    public class Avatar : Object { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }

        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex,
            Animations.AnimatorControllerPlayable controller) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex,
            Animations.AnimatorControllerPlayable controller) { }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, float> _floats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> _ints = new Dictionary<int, int>();
        private readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        private readonly HashSet<int> _triggers = new HashSet<int>();
        private AnimatorStateInfo _state;

        public float speed { get; set; } = 1f;
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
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
        public void SetTrigger(int id) => _triggers.Add(id);
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => _triggers.Remove(id);
        /// <summary>Stand-in: whether a trigger is set and not yet reset.</summary>
        public bool IsTriggerSet(string name) => _triggers.Contains(StringToHash(name));

        public void SetBool(string name, bool value) => _bools[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => _bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => _bools.TryGetValue(id, out var v) ? v : Default(id).defaultBool;

        public void SetInteger(string name, int value) => _ints[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => _ints[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => _ints.TryGetValue(id, out var v) ? v : Default(id).defaultInt;

        public void SetFloat(string name, float value) => _floats[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => _floats[id] = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => _floats.TryGetValue(id, out var v) ? v : Default(id).defaultFloat;

        private AnimatorControllerParameter Default(int id) =>
            parameters.FirstOrDefault(p => p.nameHash == id) ?? new AnimatorControllerParameter();

        public bool HasState(int layerIndex, int stateID) => _state.m_FullPath == stateID || _state.m_ShortName == stateID;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Play(StringToHash(stateName), layer, normalizedTime);

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            EnterState(stateNameHash, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = 0f) =>
            Play(stateName, layer, normalizedTimeOffset);

        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) =>
            Play(stateName, layer, 0f);

        private void EnterState(int hash, float normalizedTime)
        {
            var previous = _state;
            bool hadState = previous.m_FullPath != 0;
            if (hadState)
                foreach (var behaviour in GetBehaviours<StateMachineBehaviour>())
                    behaviour.OnStateExit(this, previous, 0);
            _state = new AnimatorStateInfo
            {
                m_FullPath = hash, m_ShortName = hash, m_NormalizedTime = normalizedTime, m_Speed = speed, m_Length = 0f
            };
            foreach (var behaviour in GetBehaviours<StateMachineBehaviour>())
                behaviour.OnStateEnter(this, _state, 0);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => _state;
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        public bool IsInTransition(int layerIndex) => false;

        public T GetBehaviour<T>() where T : StateMachineBehaviour => GetBehaviours<T>().FirstOrDefault();

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour =>
            runtimeAnimatorController != null ? runtimeAnimatorController.behaviours.OfType<T>().ToArray() : new T[0];

        /// <summary>Clears the parameters and the current state, as rebinding to the controller's defaults does.</summary>
        public void Rebind()
        {
            _floats.Clear();
            _ints.Clear();
            _bools.Clear();
            _triggers.Clear();
            _state = default;
        }

        public void StopPlayback() { }
        public void StartPlayback() { }

        /// <summary>Advances the current state's normalised time and runs the state behaviours' update.</summary>
        public void Update(float deltaTime)
        {
            if (_state.m_FullPath == 0)
                return;
            if (_state.m_Length > 0f)
                _state.m_NormalizedTime += deltaTime * speed / _state.m_Length;
            foreach (var behaviour in GetBehaviours<StateMachineBehaviour>())
                behaviour.OnStateUpdate(this, _state, 0);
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

    /// <summary>Legacy animation component: a named set of clips, one playing at a time.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> _states = new List<AnimationState>();
        private AnimationState _playing;

        public AnimationClip clip { get; set; }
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
        private List<Keyframe> _keys = new List<Keyframe>();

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
