// Stand-in for UnityEngine.SceneManagement (Unity engine): Scene, SceneManager (scenes are blank: loading one gives an empty scene)
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }
    public enum LocalPhysicsMode { None = 0, Physics2D = 1, Physics3D = 2 }
    [Flags] public enum UnloadSceneOptions { None = 0, UnloadAllEmbeddedSceneObjects = 1 }

    public struct LoadSceneParameters
    {
        public LoadSceneMode loadSceneMode;
        public LocalPhysicsMode localPhysicsMode;
        public LoadSceneParameters(LoadSceneMode mode) { loadSceneMode = mode; localPhysicsMode = LocalPhysicsMode.None; }
        public LoadSceneParameters(LoadSceneMode mode, LocalPhysicsMode physicsMode) { loadSceneMode = mode; localPhysicsMode = physicsMode; }
    }

    public struct Scene : IEquatable<Scene>
    {
        internal int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }
        SceneManager.SceneData Data => SceneManager.Lookup(m_Handle);

        public int handle => m_Handle;
        public string name => Data?.Name;
        public string path => Data?.Path;
        public int buildIndex => Data?.BuildIndex ?? -1;
        public bool isLoaded => Data?.Loaded ?? false;
        public bool isDirty => false;
        public bool isSubScene => false;
        public bool IsValid() => Data != null;
        public int rootCount => RootObjects().Count();
        public GameObject[] GetRootGameObjects() => RootObjects().ToArray();
        public void GetRootGameObjects(List<GameObject> rootGameObjects) { rootGameObjects.Clear(); rootGameObjects.AddRange(RootObjects()); }
        IEnumerable<GameObject> RootObjects()
        {
            int h = m_Handle;
            return EngineLoop.SceneGameObjects().Where(g => g.transform.parent == null && g.m_Scene.m_Handle == h);
        }

        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
        public bool Equals(Scene other) => m_Handle == other.m_Handle;
        public override bool Equals(object other) => other is Scene s && Equals(s);
        public override int GetHashCode() => m_Handle;
    }

    public static class SceneManager
    {
        internal class SceneData { public string Name, Path; public int BuildIndex; public bool Loaded; }

        static readonly Dictionary<int, SceneData> s_Scenes = new Dictionary<int, SceneData>();
        static readonly List<int> s_Loaded = new List<int>();
        static int s_NextHandle = 1, s_Active;
        const int DontDestroyOnLoadHandle = -1;

        /// <summary>Name of the scene that is open when the process starts (and after EngineLoop.Reset).</summary>
        public const string InitialSceneName = "Main";

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        static SceneManager() => Reset();

        internal static void Reset()
        {
            s_Scenes.Clear();
            s_Loaded.Clear();
            s_Scenes[DontDestroyOnLoadHandle] = new SceneData { Name = "DontDestroyOnLoad", Path = "", BuildIndex = -1, Loaded = true };
            s_Active = AddScene(InitialSceneName, 0);
        }
        internal static SceneData Lookup(int handle) => s_Scenes.TryGetValue(handle, out var d) ? d : null;
        internal static Scene DontDestroyOnLoadScene => new Scene(DontDestroyOnLoadHandle);

        static int AddScene(string name, int buildIndex)
        {
            int h = s_NextHandle++;
            s_Scenes[h] = new SceneData { Name = name, Path = "Assets/Scenes/" + name + ".unity", BuildIndex = buildIndex, Loaded = true };
            s_Loaded.Add(h);
            return h;
        }

        public static int sceneCount => s_Loaded.Count;
        /// <summary>
        /// This is fixed at 1 in this stub, while Unity returns the number of scenes listed in the
        /// build settings.
        /// </summary>
        public static int sceneCountInBuildSettings => 1;
        public static Scene GetActiveScene() => new Scene(s_Active);
        public static bool SetActiveScene(Scene scene)
        {
            if (!s_Loaded.Contains(scene.m_Handle)) return false;
            var old = GetActiveScene();
            s_Active = scene.m_Handle;
            activeSceneChanged?.Invoke(old, scene);
            return true;
        }
        public static Scene GetSceneAt(int index) => new Scene(s_Loaded[index]);
        public static Scene GetSceneByName(string name) => new Scene(s_Loaded.FirstOrDefault(h => s_Scenes[h].Name == name || s_Scenes[h].Path == name));
        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene(s_Loaded.FirstOrDefault(h => s_Scenes[h].BuildIndex == buildIndex));
        public static Scene CreateScene(string sceneName) => new Scene(AddScene(sceneName, -1));
        public static void MoveGameObjectToScene(GameObject go, Scene scene) { if (go.transform.parent == null) go.m_Scene = scene; }

        static string NameOf(int buildIndex) => buildIndex == 0 ? InitialSceneName : "Scene" + buildIndex;

        /// <summary>As in the engine, the load happens on the next frame.</summary>
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName, mode);
        /// <summary>
        /// This overload returns default, which is a scene with handle 0 that is never valid. Unity
        /// returns the scene being loaded.
        /// </summary>
        public static Scene LoadScene(string sceneName, LoadSceneParameters parameters) { LoadSceneAsync(sceneName, parameters.loadSceneMode); return default; }
        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(sceneBuildIndex, mode);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// Any name is accepted here and loads an empty scene on the next frame. Unity logs an
        /// error and loads nothing for a scene that is not in the build settings.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => new SceneLoad(sceneName, -1, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneParameters parameters) => new SceneLoad(sceneName, -1, parameters.loadSceneMode);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => new SceneLoad(NameOf(sceneBuildIndex), sceneBuildIndex, mode);

        public static AsyncOperation UnloadSceneAsync(Scene scene) => new SceneUnload(scene.m_Handle);
        /// <summary>
        /// The options argument is ignored in this stub.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene, UnloadSceneOptions options) => new SceneUnload(scene.m_Handle);
        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));

        class SceneLoad : AsyncOperation
        {
            readonly string m_Name; readonly int m_Index; readonly LoadSceneMode m_Mode;
            public SceneLoad(string name, int index, LoadSceneMode mode) : base(false) { m_Name = name; m_Index = index; m_Mode = mode; }
            internal override bool TryFinish()
            {
                if (!allowSceneActivation) { m_Progress = 0.9f; return false; }
                Load(m_Name, m_Index, m_Mode);
                return true;
            }
        }

        class SceneUnload : AsyncOperation
        {
            readonly int m_Handle;
            public SceneUnload(int handle) : base(false) { m_Handle = handle; }
            /// <summary>
            /// In this stub, this unloads even the last loaded scene. Unity does not support
            /// unloading the last loaded scene.
            /// </summary>
            internal override bool TryFinish() { Unload(m_Handle); return true; }
        }

        static void Load(string name, int buildIndex, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var h in s_Loaded.ToList()) Unload(h);
            var scene = new Scene(AddScene(name, buildIndex));
            if (mode == LoadSceneMode.Single)
            {
                var old = GetActiveScene();
                s_Active = scene.m_Handle;
                Time.MarkLevelLoad();
                activeSceneChanged?.Invoke(old, scene);
            }
            sceneLoaded?.Invoke(scene, mode);
        }

        static void Unload(int handle)
        {
            if (!s_Loaded.Contains(handle)) return;
            var scene = new Scene(handle);
            foreach (var root in scene.GetRootGameObjects()) EngineLoop.DestroyNow(root);
            s_Loaded.Remove(handle);
            s_Scenes[handle].Loaded = false;
            if (s_Active == handle && s_Loaded.Count > 0) s_Active = s_Loaded[0];
            sceneUnloaded?.Invoke(scene);
        }
    }
}
