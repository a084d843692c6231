// Stand-in for UnityEngine (Unity engine): AssetBundle (read from a local folder), AssetBundleRequest/CreateRequest, TextAsset, Hash128, Caching
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// A bundle is a sub-folder of <see cref="LocalFolder"/> whose files are its assets (text-like files load as
    /// TextAsset, *.prefab as GameObject built from its JSON data (see Prefab), *.asset as the ScriptableObject its JSON fields give; other requested types get a blank instance named after the file).
    /// A bundle or asset that is not there gives a blank placeholder (an empty bundle; a new GameObject for a
    /// GameObject request, a blank instance otherwise), so loads complete.
    /// </summary>
    public class AssetBundle : Object
    {
        /// <summary>Folder holding the bundles (one sub-folder per bundle, named like the bundle). Null: every bundle is a placeholder.</summary>
        public static string LocalFolder { get; set; }

        static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();
        readonly string m_Directory;
        readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        AssetBundle(string bundleName, string directory) { name = bundleName; m_Directory = directory; }

        internal static void ResetLoaded() => s_Loaded.Clear();

        /// <summary>Finds the bundle folder for a file path or URL: LocalFolder/&lt;segment&gt; for the last path segment that names one.</summary>
        internal static AssetBundle Open(string pathOrUrl)
        {
            var clean = pathOrUrl ?? "";
            int q = clean.IndexOfAny(new[] { '?', '#' });
            if (q >= 0) clean = clean.Substring(0, q);
            var segments = clean.Replace('\\', '/').Split('/').Where(s => s.Length > 0).ToArray();
            string bundleName = segments.LastOrDefault() ?? "bundle", directory = null;
            // A path that matches nothing still gives a bundle with no folder, and all of its
            // loads give placeholders; Unity's LoadFromFile returns null for a missing file.
            if (Directory.Exists(clean)) directory = clean;
            else if (LocalFolder != null)
                foreach (var s in segments.Reverse())
                    if (Directory.Exists(Path.Combine(LocalFolder, s))) { bundleName = s; directory = Path.Combine(LocalFolder, s); break; }
            if (s_Loaded.Any(b => b.name == bundleName))
            {
                Debug.LogError($"The AssetBundle '{pathOrUrl}' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            var bundle = new AssetBundle(bundleName, directory);
            s_Loaded.Add(bundle);
            return bundle;
        }

        public static AssetBundle LoadFromFile(string path) => Open(path);
        /// <summary>
        /// The crc and offset are ignored, so no checksum mismatch can fail a load here as it does
        /// in Unity.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc) => Open(path);
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset) => Open(path);
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest(Open(path));
        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc) => new AssetBundleCreateRequest(Open(path));
        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc, ulong offset) => new AssetBundleCreateRequest(Open(path));
        static int s_MemoryBundles;
        /// <summary>
        /// The bytes are never read. Each call opens a new name, memory-bundle-1, then
        /// memory-bundle-2 and so on, so the bundle is empty unless a folder of that name exists.
        /// </summary>
        public static AssetBundle LoadFromMemory(byte[] binary) => Open("memory-bundle-" + ++s_MemoryBundles);
        public static AssetBundle LoadFromMemory(byte[] binary, uint crc) => LoadFromMemory(binary);
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) => new AssetBundleCreateRequest(LoadFromMemory(binary));
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc) => new AssetBundleCreateRequest(LoadFromMemory(binary));
        public static IEnumerable<AssetBundle> GetAllLoadedAssetBundles() => s_Loaded.ToList();
        public static void UnloadAllAssetBundles(bool unloadAllObjects) { foreach (var b in s_Loaded.ToList()) b.Unload(unloadAllObjects); }

        /// <summary>
        /// Scene bundles are not supported here: no bundle reports scenes or scene paths.
        /// </summary>
        public bool isStreamedSceneAssetBundle => false;
        public string[] GetAllScenePaths() => new string[0];

        IEnumerable<string> Files => m_Directory == null ? Enumerable.Empty<string>() : Directory.GetFiles(m_Directory, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal);
        string Relative(string file) => Path.GetRelativePath(m_Directory, file).Replace('\\', '/').ToLowerInvariant();
        string FindFile(string assetName)
            => Files.FirstOrDefault(f => string.Equals(Relative(f), assetName.Replace('\\', '/'), StringComparison.OrdinalIgnoreCase)
                                      || string.Equals(Path.GetFileName(f), Path.GetFileName(assetName), StringComparison.OrdinalIgnoreCase)
                                      || string.Equals(Path.GetFileNameWithoutExtension(f), Path.GetFileName(assetName), StringComparison.OrdinalIgnoreCase) // a name with dots (pelvonia.empress_of_time_game)
                                      || string.Equals(Path.GetFileNameWithoutExtension(f), Path.GetFileNameWithoutExtension(assetName), StringComparison.OrdinalIgnoreCase));

        public string[] GetAllAssetNames() => Files.Select(Relative).ToArray();
        public bool Contains(string assetName) => FindFile(assetName) != null;

        public Object LoadAsset(string assetName) => LoadAsset(assetName, typeof(Object));
        public T LoadAsset<T>(string assetName) where T : Object => (T)LoadAsset(assetName, typeof(T));
        public Object LoadAsset(string assetName, Type type)
        {
            var file = FindFile(assetName);
            // A missing asset is never null here, unlike in Unity: asking for a missing
            // "hero.prefab" as Object gives a blank GameObject named "hero", cached under the
            // "missing:hero" key for that type.
            return Load(file, file == null ? Path.GetFileNameWithoutExtension(assetName) : null, type);
        }
        public AssetBundleRequest LoadAssetAsync(string assetName) => LoadAssetAsync(assetName, typeof(Object));
        public AssetBundleRequest LoadAssetAsync<T>(string assetName) => LoadAssetAsync(assetName, typeof(T));
        public AssetBundleRequest LoadAssetAsync(string assetName, Type type) { var a = LoadAsset(assetName, type); return new AssetBundleRequest(a, a == null ? new Object[0] : new[] { a }); }
        /// <summary>
        /// Gives only the main asset in a one-item array, whereas Unity also returns the sub-assets
        /// stored under that name.
        /// </summary>
        public Object[] LoadAssetWithSubAssets(string assetName) => new[] { LoadAsset(assetName) };
        public T[] LoadAssetWithSubAssets<T>(string assetName) where T : Object => new[] { LoadAsset<T>(assetName) };
        public AssetBundleRequest LoadAssetWithSubAssetsAsync(string assetName, Type type) => LoadAssetAsync(assetName, type);

        public Object[] LoadAllAssets() => LoadAllAssets(typeof(Object));
        public T[] LoadAllAssets<T>() where T : Object => LoadAllAssets(typeof(T)).Cast<T>().ToArray();
        /// <summary>
        /// Files of unknown type are kept for any request but TextAsset or GameObject and come back
        /// as blank placeholders of the requested type; Unity returns only assets that really are
        /// of that type.
        /// </summary>
        public Object[] LoadAllAssets(Type type)
            => Files.Where(f => type.IsAssignableFrom(NaturalType(f)) || NaturalType(f) == typeof(Object) && !typeof(TextAsset).IsAssignableFrom(type) && type != typeof(GameObject))
                    .Select(f => Load(f, null, type)).Where(a => a != null).ToArray();
        public AssetBundleRequest LoadAllAssetsAsync() => LoadAllAssetsAsync(typeof(Object));
        public AssetBundleRequest LoadAllAssetsAsync<T>() => LoadAllAssetsAsync(typeof(T));
        public AssetBundleRequest LoadAllAssetsAsync(Type type) { var all = LoadAllAssets(type); return new AssetBundleRequest(all.FirstOrDefault(), all); }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var a in m_Assets.Values) EngineLoop.DestroyNow(a);
            m_Assets.Clear();
            s_Loaded.Remove(this);
            m_Destroyed = true;
        }

        static readonly string[] s_TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt", ".md", "" };
        /// <summary>The type an asset file loads as by itself: TextAsset, GameObject (*.prefab) or unknown (Object).</summary>
        static Type NaturalType(string file)
        {
            var ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".prefab") return typeof(GameObject);
            return s_TextExtensions.Contains(ext) ? typeof(TextAsset) : typeof(Object);
        }

        Object Load(string file, string missingName, Type type)
        {
            var key = (file ?? "missing:" + missingName) + "|" + type.FullName;
            if (m_Assets.TryGetValue(key, out var cached) && !IsNull(cached)) return cached;
            Object asset;
            if (file != null && NaturalType(file) == typeof(TextAsset) && type.IsAssignableFrom(typeof(TextAsset)))
                asset = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
            else if (file != null && NaturalType(file) == typeof(GameObject) && (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type)))
            {
                // One prefab asset per file: a component request takes it from the GameObject asset.
                asset = type.IsAssignableFrom(typeof(GameObject)) ? Prefab.Build(file, (n, t) => LoadAsset(n, t))
                    : ((GameObject)Load(file, null, typeof(GameObject))).GetComponent(type);
            }
            else if (file != null && Path.GetExtension(file).ToLowerInvariant() == ".asset" && typeof(ScriptableObject).IsAssignableFrom(type))
                asset = Prefab.Asset(file, type, (n, t) => LoadAsset(n, t)); // a data asset: its JSON fields (see Prefab)
            else
                asset = Placeholder(type == typeof(Object) ? typeof(GameObject) : type, file != null ? Path.GetFileNameWithoutExtension(file) : missingName);
            if (asset != null) m_Assets[key] = asset;
            return asset;
        }

        /// <summary>A blank object of the requested type, outside any scene.</summary>
        internal static Object Placeholder(Type type, string assetName)
        {
            if (!typeof(Object).IsAssignableFrom(type) && !type.IsInterface) return null;
            if (type == typeof(GameObject) || type.IsInterface) return new GameObject(assetName, true);
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(assetName, true).AddComponent(type);
            if (typeof(ScriptableObject).IsAssignableFrom(type)) { var so = ScriptableObject.CreateInstance(type); so.name = assetName; return so; }
            if (type == typeof(TextAsset)) return new TextAsset(new byte[0]) { name = assetName };
            Object o;
            try { o = (Object)Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { o = (Object)RuntimeHelpers.GetUninitializedObject(type); }
            o.name = assetName;
            return o;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle) : base(false) { assetBundle = bundle; }
        public AssetBundle assetBundle { get; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset, Object[] allAssets) : base(false) { this.asset = asset; this.allAssets = allAssets; }
        public Object asset { get; }
        public Object[] allAssets { get; }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text => Encoding.UTF8.GetString(m_Bytes);
        public byte[] bytes => m_Bytes;
        public long dataSize => m_Bytes.LongLength;
        public override string ToString() => text;
    }

    [Serializable]
    public struct Hash128 : IComparable<Hash128>, IEquatable<Hash128>
    {
        ulong m_U64_0, m_U64_1;
        public Hash128(ulong u64_0, ulong u64_1) { m_U64_0 = u64_0; m_U64_1 = u64_1; }
        public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3) { m_U64_0 = ((ulong)u32_1 << 32) | u32_0; m_U64_1 = ((ulong)u32_3 << 32) | u32_2; }
        public bool isValid => m_U64_0 != 0 || m_U64_1 != 0;

        static Hash128 FromBytes(byte[] d) => new Hash128(BitConverter.ToUInt64(d, 0), BitConverter.ToUInt64(d, 8));
        /// <summary>
        /// Uses MD5, so the value differs from what Unity's Hash128.Compute gives for the same
        /// input.
        /// </summary>
        public static Hash128 Compute(string data) => FromBytes(MD5.HashData(Encoding.UTF8.GetBytes(data ?? "")));
        public static Hash128 Compute(byte[] data) => FromBytes(MD5.HashData(data));
        public static Hash128 Compute(int data) => Compute(BitConverter.GetBytes(data));
        public static Hash128 Compute(float data) => Compute(BitConverter.GetBytes(data));
        public static Hash128 Parse(string hashString)
        {
            var s = (hashString ?? "").PadRight(32, '0').Substring(0, 32);
            var b = new byte[16];
            for (int i = 0; i < 16; i++) b[i] = byte.TryParse(s.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber, null, out var v) ? v : (byte)0;
            return FromBytes(b);
        }
        public override string ToString()
        {
            var b = new byte[16];
            BitConverter.GetBytes(m_U64_0).CopyTo(b, 0);
            BitConverter.GetBytes(m_U64_1).CopyTo(b, 8);
            return string.Concat(b.Select(x => x.ToString("x2")));
        }
        public int CompareTo(Hash128 rhs) { int c = m_U64_0.CompareTo(rhs.m_U64_0); return c != 0 ? c : m_U64_1.CompareTo(rhs.m_U64_1); }
        public bool Equals(Hash128 obj) => m_U64_0 == obj.m_U64_0 && m_U64_1 == obj.m_U64_1;
        public override bool Equals(object obj) => obj is Hash128 h && Equals(h);
        public override int GetHashCode() => m_U64_0.GetHashCode() ^ m_U64_1.GetHashCode();
        public static bool operator ==(Hash128 a, Hash128 b) => a.Equals(b);
        public static bool operator !=(Hash128 a, Hash128 b) => !a.Equals(b);
        public static bool operator <(Hash128 a, Hash128 b) => a.CompareTo(b) < 0;
        public static bool operator >(Hash128 a, Hash128 b) => a.CompareTo(b) > 0;
    }

    public struct CachedAssetBundle
    {
        public CachedAssetBundle(string name, Hash128 hash) { this.name = name; this.hash = hash; }
        public string name { get; set; }
        public Hash128 hash { get; set; }
    }

    public struct Cache
    {
        internal int m_Handle;
        public bool valid => m_Handle != 0;
        public bool ready => true;
        public string path => Caching.s_Path;
        public bool readOnly => false;
        /// <summary>
        /// Fixed figures here: nothing is stored, so the cache never reports used space or a limit.
        /// </summary>
        public long spaceOccupied => 0;
        public long spaceFree => long.MaxValue;
        public long maximumAvailableStorageSpace { get; set; }
        public int expirationDelay { get; set; }
        public bool ClearCache() => Caching.ClearCache();
        public bool ClearCache(int expiration) => Caching.ClearCache();
    }

    /// <summary>The download cache of asset bundles: a record of the versions (name + hash) downloaded in this process.</summary>
    public static class Caching
    {
        internal static string s_Path => Path.Combine(Application.temporaryCachePath, "UnityCache");
        static readonly Dictionary<string, List<Hash128>> s_Versions = new Dictionary<string, List<Hash128>>();

        internal static void Record(string bundleName, Hash128 hash)
        {
            if (!s_Versions.TryGetValue(bundleName, out var list)) s_Versions[bundleName] = list = new List<Hash128>();
            if (!list.Contains(hash)) list.Add(hash);
        }

        public static bool ready => true;
        public static bool compressionEnabled { get; set; } = true;
        public static int cacheCount => 1;
        public static Cache defaultCache => new Cache { m_Handle = 1 };
        public static Cache currentCacheForWriting { get; set; } = new Cache { m_Handle = 1 };
        public static Cache GetCacheAt(int cacheIndex) => defaultCache;

        public static bool ClearCache() { s_Versions.Clear(); return true; }
        /// <summary>
        /// The expiration is ignored and every recorded version is cleared, while Unity removes
        /// only entries that have gone unused for that long.
        /// </summary>
        public static bool ClearCache(int expiration) => ClearCache();
        public static bool ClearCachedVersion(string assetBundleName, Hash128 hash) => s_Versions.TryGetValue(assetBundleName, out var l) && l.Remove(hash);
        public static bool ClearOtherCachedVersions(string assetBundleName, Hash128 hash)
        {
            if (s_Versions.TryGetValue(assetBundleName, out var l)) l.RemoveAll(h => h != hash);
            return true;
        }
        public static bool ClearAllCachedVersions(string assetBundleName) => s_Versions.Remove(assetBundleName);
        public static void GetCachedVersions(string assetBundleName, List<Hash128> outCachedVersions)
        {
            outCachedVersions.Clear();
            if (s_Versions.TryGetValue(assetBundleName, out var l)) outCachedVersions.AddRange(l);
        }
        public static bool IsVersionCached(string url, Hash128 hash)
            => s_Versions.TryGetValue(Path.GetFileName(url.Split('?')[0]), out var l) && l.Contains(hash);
        public static bool IsVersionCached(CachedAssetBundle cachedBundle) => s_Versions.TryGetValue(cachedBundle.name, out var l) && l.Contains(cachedBundle.hash);
        /// <summary>
        /// Only reports whether the version is recorded, whereas Unity also updates the entry's
        /// last-used time.
        /// </summary>
        public static bool MarkAsUsed(string url, Hash128 hash) => IsVersionCached(url, hash);
    }
}
