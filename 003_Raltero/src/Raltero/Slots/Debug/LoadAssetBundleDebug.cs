/*
 * Runtime debug harness that downloads an asset bundle from an editable address, instantiates a
 * prefab from it and triggers unused-asset cleanup. OnGUI redraws the controls each frame and
 * starts one coroutine per button. The loading and cleaning flags hide the matching buttons while
 * a coroutine runs, and gameInstance decides whether load buttons or Destroy appear. The four load
 * coroutines differ in whether they remap material shaders, when they do it relative to
 * instantiation, and how long they wait before unloading the bundle. Progress text goes to the
 * console field, which OnGUI shows along the bottom edge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Aot;

namespace Raltero.Slots.Debug {
    using Debug = UnityEngine.Debug;

    public class LoadAssetBundleDebug : MonoBehaviour
    {
        public string BundleURL = "http://localhost/cdn/RALTEROCasino/assets/3.34.0/games/riches_of_egypt_slots/ios/roe.assetbundle_Ios";
        public string PrefabName = "main";

        private string console = "";

        private GameObject gameInstance;

        private bool loading;
        private bool cleaning;

        private void Awake()
        {
            // The inspector value is only the fallback: a URL stored by Save URL wins on the next
            // run.
            BundleURL = PlayerPrefs.GetString("BundleURL", BundleURL);
        }

        private void OnGUI()
        {
            // Layout scales with the screen. On a 1000x500 screen the buttons are 200x50 and the
            // URL field fills the top 50 pixels. The load buttons sit at x 0, 200, 400 and 600 on
            // the second row, and the GC column sits at x 800.
            float buttonWidth = Screen.width * 0.2f;
            float buttonHeight = Screen.height * 0.1f;
            Rect position = new Rect(0, 0, Screen.width, buttonHeight);
            BundleURL = GUI.TextField(position, BundleURL);

            position = new Rect(0, Screen.height - buttonHeight, Screen.width, buttonHeight);
            // An empty string hides the bottom status strip entirely.
            if(console!="")
                GUI.Label(position, console);

            position = new Rect(0, buttonHeight, buttonWidth, buttonHeight);

            // While a load coroutine runs, neither the load buttons nor Destroy are drawn, so no
            // second load can be started from here until loading is reset.
            if(!loading)
            {
                if(gameInstance==null)
                {
                    if(GUI.Button(position, "Create"))
                    {
                        // Set before the coroutine starts, so the next OnGUI pass already hides
                        // the buttons.
                        loading = true;

                        StartCoroutine(LoadAndCreatePrefab());
                    }

                    position.x += buttonWidth;
                    if(GUI.Button(position, "Classic Create"))
                    {
                        loading = true;

                        StartCoroutine(LoadAndCreatePrefabCasino());
                    }

                    position.x += buttonWidth;
                    if(GUI.Button(position, "Classic R1"))
                    {
                        loading = true;

                        StartCoroutine(LoadAndCreatePrefabCasinoRace1());
                    }

                    position.x += buttonWidth;
                    if(GUI.Button(position, "Classic R2"))
                    {
                        loading = true;

                        StartCoroutine(LoadAndCreatePrefabCasinoRace2());
                    }

                    // Undoes the three shifts so Save URL lands under the first button, at x 0 on
                    // the third row.
                    position.x -= buttonWidth;
                    position.x -= buttonWidth;
                    position.x -= buttonWidth;
                }
                else
                {
                    if(GUI.Button(position, "Destroy"))
                    {
                        // Clearing the reference brings the load buttons back on the next pass.
                        Destroy(gameInstance);
                        gameInstance = null;
                    }
                }
            }

            position.y += buttonHeight;
            if(GUI.Button(position, "Save URL"))
            {
                PlayerPrefs.SetString("BundleURL", BundleURL);
                PlayerPrefs.Save();
            }


            // Right-hand column, one button width in from the right edge, starting on the second
            // row.
            position = new Rect(Screen.width-buttonWidth, buttonHeight, buttonWidth, buttonHeight);

            if(!cleaning)
            {
                if(GUI.Button(position, "GC Sync"))
                {
                    // Fires the unload without waiting for it and without setting cleaning, so the
                    // GC buttons stay visible.
                    Resources.UnloadUnusedAssets();
                }

                position.y += buttonHeight;
                if(GUI.Button(position, "GC Async"))
                {
                    StartCoroutine(UnloadResources(false));
                }

                position.y += buttonHeight;
                if(GUI.Button(position, "GC Async+Log"))
                {
                    StartCoroutine(UnloadResources(true));
                }
            }
        }

        /// <summary>
        /// Runs the asynchronous unload and, when logIt is set, lists the objects that disappeared.
        /// Each object is keyed by name, type and instance ID, so objects that share a name stay
        /// distinct. Any key present before the unload but absent after it is logged.
        /// </summary>
        IEnumerator UnloadResources(bool logIt)
        {
            console = "Unloading unused assets";
            cleaning = true;

            Object[] allResourcesBeforeUnload = null;
            List<string> beforeNames = new List<string>();
            if (logIt)
            {
                allResourcesBeforeUnload = Resources.FindObjectsOfTypeAll(typeof(Object));
                allResourcesBeforeUnload.ForEach(o => beforeNames.Add(o.name + " - T " + o.GetType() + " - Instance " + o.GetInstanceID()));
            }

            // Polled once per frame until done, while cleaning keeps the GC buttons hidden.
            AsyncOperation asyncUnload = Resources.UnloadUnusedAssets();

            while(!asyncUnload.isDone)
            {
                yield return null;
            }

            if(logIt)
            {
                Object[] allResourcesAfterUnload = Resources.FindObjectsOfTypeAll(typeof(Object));
                List<string> afterNames = new List<string>();
                allResourcesAfterUnload.ForEach(o => afterNames.Add(o.name + " - T " + o.GetType() + " - Instance " + o.GetInstanceID()));

                Debug.Log("Before OBJ " + allResourcesBeforeUnload.Length + " after OBJ " + allResourcesAfterUnload.Length);
                Debug.Log("Before " + beforeNames.Count + " after " + afterNames.Count);
                for (int i = 0; i < beforeNames.Count; i++)
                {
                    // Example: a texture that was loaded before and freed by the unload has a key
                    // only in beforeNames, so it is printed.
                    if (!afterNames.Contains(beforeNames[i]))
                        Debug.Log(beforeNames[i]);
                }
            }

            console = "";
            cleaning = false;
        }

        /// <summary>
        /// Plain load path: download, load the named prefab asynchronously with its sub-assets,
        /// instantiate it without a parent, then unload the bundle at once. No shaders are remapped
        /// here.
        /// </summary>
        IEnumerator LoadAndCreatePrefab()
        {
            console = "Start coroutine";

            WWW download = new WWW(BundleURL);
            while (!download.isDone)
            {
                console = string.Format("Loading Assets {0:0.00}%...", download.progress * 100);
                yield return null;
            }
            // When the download fails, loading is reset before the exception ends the coroutine,
            // so the load buttons reappear.
            if (download.error != null)
            {
                loading = false;
                throw new System.Exception("WWW download had an error:" + download.error);
            }

            AssetBundle bundle = download.assetBundle;

            console = "Download complete";

            // Timing starts after the download, so the reported time covers the async asset load
            // plus instantiation but not the network.
            float timestamp = Time.realtimeSinceStartup;

            AssetBundleRequest request = bundle.LoadAssetWithSubAssetsAsync(PrefabName, typeof(GameObject));
            while (!request.isDone) 
            { 
                console = "Loading " + request.progress;
                yield return null; 
            }

            // Unlike the other load paths, the instance is not parented, so it keeps the prefab's
            // own transform.
            gameInstance = Instantiate(request.asset) as GameObject;

            console = "Instantiation time " + (Time.realtimeSinceStartup-timestamp);

            Debug.Log("Unloading bundle");
            // false unloads the bundle's data but keeps assets already loaded, so the new instance
            // keeps its meshes, textures and materials.
            bundle.Unload(false);

            yield return null;

            loading = false;
        }

        /// <summary>
        /// Remaps the shader of each material in the bundle first, then loads the prefab
        /// synchronously and instantiates it under this object. A material whose shader name is
        /// found by Shader.Find gets that shader, and any other material keeps the shader it came
        /// with.
        /// </summary>
        IEnumerator LoadAndCreatePrefabCasino()
        {
            console = "Start coroutine";
            Debug.Log("Start coroutine");

            WWW download = new WWW(BundleURL);
            while (!download.isDone)
            {
                console = string.Format("Loading Assets {0:0.00}%...", download.progress * 100);
                yield return null;
            }
            if (download.error != null)
            {
                loading = false;
                throw new System.Exception("WWW download had an error:" + download.error);
            }
            AssetBundle bundle = download.assetBundle;
            Debug.Log("Download complete");
            console = "Download complete";

            console = "Reasigning shaders";
            Debug.Log("Reasigning shaders");
            Object[] materials = bundle.LoadAllAssets(typeof(Material));
            Debug.Log("Materials " + materials.Length);
            foreach (Material mat in materials)
            {
                // Skips materials with no shader, since Unity's object truth test treats a missing
                // or destroyed shader as false.
                if (mat.shader)
                {
                    Debug.Log("Checking shader " + mat.shader.name);
                    Shader shader = Shader.Find(mat.shader.name);
                    if (shader)
                    {
                        mat.shader = shader;
                        Debug.Log("Shader " + mat.shader.name + " in build");
                    }
                }
            }

            yield return null;

            // The yields around each step let OnGUI draw the new status text before the next
            // synchronous call blocks the frame.
            console = "Loading prefab";
            yield return null;
            Debug.Log("Loading prefab");
            GameObject prefab = bundle.LoadAsset(PrefabName) as GameObject;

            yield return null;

            console = "Instantiating";
            Debug.Log("Instantiating");
            gameInstance = Instantiate(prefab) as GameObject;
            gameInstance.transform.parent = gameObject.transform;
            gameInstance.transform.localPosition = new Vector3(0, 0, 0);

            Debug.Log("Unloading bundle with delay");
            // The bundle stays loaded for one second after instantiation, and then Unload(false)
            // releases it.
            yield return new WaitForSeconds(1);
            bundle.Unload(false);


            yield return null;

            loading = false;

            console = "";
        }

        /// <summary>
        /// Same steps as Classic Create in a different order: the prefab is loaded and instantiated
        /// first, and the shaders of the bundle's materials are remapped only after the instance
        /// exists.
        /// </summary>
        IEnumerator LoadAndCreatePrefabCasinoRace1()
        {
            console = "Start coroutine";

            WWW download = new WWW(BundleURL);
            while (!download.isDone)
            {
                console = string.Format("Loading Assets {0:0.00}%...", download.progress * 100);
                yield return null;
            }
            if (download.error != null)
            {
                loading = false;
                throw new System.Exception("WWW download had an error:" + download.error);
            }
            AssetBundle bundle = download.assetBundle;
            console = "Download complete";

            console = "Loading prefab";
            yield return null;
            GameObject prefab = bundle.LoadAsset(PrefabName) as GameObject;

            yield return null;

            console = "Instantiating";
            gameInstance = Instantiate(prefab) as GameObject;
            gameInstance.transform.parent = gameObject.transform;
            gameInstance.transform.localPosition = new Vector3(0, 0, 0);

            yield return null;

            console = "Reasigning shaders";
            Object[] materials = bundle.LoadAllAssets(typeof(Material));
            foreach (Material mat in materials)
            {
                if (mat.shader)
                {
                    Shader shader = Shader.Find(mat.shader.name);
                    if (shader)
                    {
                        mat.shader = shader;
                    }
                }
            }

            yield return null;

            Debug.Log("Unloading bundle with delay");
            yield return new WaitForSeconds(1);
            bundle.Unload(false);


            yield return null;

            loading = false;

            console = "";
        }

        /// <summary>
        /// Third ordering: the prefab is loaded, shaders are remapped, and only then is it
        /// instantiated, so the remap happens before any instance exists.
        /// </summary>
        IEnumerator LoadAndCreatePrefabCasinoRace2()
        {
            console = "Start coroutine";

            WWW download = new WWW(BundleURL);
            while (!download.isDone)
            {
                console = string.Format("Loading Assets {0:0.00}%...", download.progress * 100);
                yield return null;
            }
            if (download.error != null)
            {
                loading = false;
                throw new System.Exception("WWW download had an error:" + download.error);
            }
            AssetBundle bundle = download.assetBundle;
            console = "Download complete";

            console = "Loading prefab";
            yield return null;
            GameObject prefab = bundle.LoadAsset(PrefabName) as GameObject;

            yield return null;

            console = "Reasigning shaders";
            Object[] materials = bundle.LoadAllAssets(typeof(Material));
            foreach (Material mat in materials)
            {
                if (mat.shader)
                {
                    Shader shader = Shader.Find(mat.shader.name);
                    if (shader)
                    {
                        mat.shader = shader;
                    }
                }
            }

            yield return null;

            // Uses the same parenting, one-second delay and Unload(false) as the other Classic
            // paths.
            console = "Instantiating";
            gameInstance = Instantiate(prefab) as GameObject;
            gameInstance.transform.parent = gameObject.transform;
            gameInstance.transform.localPosition = new Vector3(0, 0, 0);

            yield return null;

            Debug.Log("Unloading bundle with delay");
            yield return new WaitForSeconds(1);
            bundle.Unload(false);


            yield return null;

            loading = false;

            console = "";
        }
    }
}
