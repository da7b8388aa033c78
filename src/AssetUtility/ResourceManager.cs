/*
 * Loads Unity assets from asset bundles by path and caches one entry per unified path. Each entry
 * holds the open bundle, a weak reference to the loaded asset and the bundle's dependency header.
 * A request goes through LoadOrResolveResource, which wraps the callback with bookkeeping for a
 * top-level call, then LoadOrResolveResourceInternal. That step reuses a ready asset, joins a load
 * already in progress, or opens the bundle via ResourceLoader, loads every dependency recursively
 * and then loads the asset named "1" from the bundle. Each entry's dependedLoadingCount counts the
 * requests currently holding it, and the per-path cleanup and the periodic LRU coroutine close a
 * bundle only while that count is zero. Paths marked do-not-release keep their assets strongly
 * referenced, and optional logging collects timings into a shared text buffer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

namespace AssetUtility {
    /// <summary>
    /// Process-wide singleton: every public member is static and reaches the instance state through
    /// Instance.
    /// </summary>
    public sealed class ResourceManager {
        private static ResourceManager m_instance;
        /// <summary>
        /// Number of entries linked between the head and rear sentinels; ShouldReleaseLRUCache uses
        /// it to scale how eagerly bundles are released.
        /// </summary>
        private int m_assetLRUCacheCount;
        /// <summary>
        /// Created on first use by AsyncFinishLoading.
        /// </summary>
        private static TaskQueue m_finishLoadingTaskQueue;
        /// <summary>
        /// Raised and lowered by outside callers around unused-asset unloading; async loads wait
        /// while it is above zero.
        /// </summary>
        private static int m_UnloadingUnusedAssetsCount;
        /// <summary>
        /// Top-level loads in flight: incremented when LoadOrResolveResource starts at depend level
        /// 0 and decremented in its wrapped callback.
        /// </summary>
        private static int m_LoadingResourceCount;
        /// <summary>
        /// Set to -1 on a cache hit so LogAsyncLoadFinish reports the load as cached instead of
        /// timing it.
        /// </summary>
        private static float m_lastAsyncLoadBeginTime;
        private static float m_totalAsyncLoadTime;
        private static float m_lastLoadBeginTime;
        private static float m_totalLoadTime;
        /// <summary>
        /// Holds the start time written by LogCreateFromMemoryImmediateBegin and read by
        /// LogCreateFromMemoryImmediateEnd to compute the elapsed time.
        /// </summary>
        private static float m_lastCreateFromMemoryImmediateEndTime;
        private static float m_totalCreateFromMemoryImmediateEndTime;
        /// <summary>
        /// One entry per path as returned by UnifyPath. Entries are never removed one by one; only
        /// UnloadAllResources empties the map.
        /// </summary>
        private Dictionary<string, AssetCache> m_assetCacheMap = new Dictionary<string, AssetCache>();
        /// <summary>
        /// Head and rear are sentinel nodes with no path. Real entries sit between them, with the
        /// least recently used next to the head, so list operations never meet a null neighbour at
        /// the ends.
        /// </summary>
        private AssetCache m_assetLRUCacheHead = new AssetCache();
        private AssetCache m_assetLRUCacheRear = new AssetCache();
        /// <summary>
        /// Lowercased paths whose assets are held strongly and whose bundles stay open;
        /// CheckDependBundlesInCache_inner also stops descending at them.
        /// </summary>
        private HashSet<string> m_donotReleaseOrResolveDepResPathSet = new HashSet<string>();
        /// <summary>
        /// Strong references that stop the garbage collector from clearing the weak asset
        /// references of kept entries.
        /// </summary>
        private List<Object> m_donotReleaseAssetHolder = new List<Object>();

        /// <summary>
        /// Only consulted while EnablePauseFlag is on: setting PauseFlag to false lets one waiting
        /// AsyncLoadAsset coroutine proceed, see GetPauseFlag.
        /// </summary>
        public static bool PauseFlag = true;
        public static bool EnablePauseFlag = false;
        /// <summary>
        /// m_bEnableLog gates all timing and Log calls; m_bPrintLog also echoes each logged line to
        /// the Unity console.
        /// </summary>
        private static bool m_bEnableLog = false;
        private static bool m_bPrintLog = false;
        private static StringBuilder m_logs = new StringBuilder();

        /// <summary>
        /// Links the two sentinels into an empty list before starting the release coroutine, which
        /// walks from the head until it reaches the rear.
        /// </summary>
        private ResourceManager() {
            m_assetLRUCacheHead.nextLRUCache = m_assetLRUCacheRear;
            m_assetLRUCacheRear.prevLRUCache = m_assetLRUCacheHead;
            ResourceLoader.GetTaskQueue().StartCoroutine(ReleaseLRUCacheCoroutine());
        }

        /// <summary>
        /// Consumes a cleared PauseFlag: it returns false once and sets the flag back, so each
        /// clear releases a single poll. It returns true for as long as the flag stays set.
        /// </summary>
        private static bool GetPauseFlag() {
            if (!PauseFlag) {
                PauseFlag = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Created lazily on first access, so the release coroutine only starts once something
        /// touches the manager.
        /// </summary>
        private static ResourceManager Instance {
            get {
                if (m_instance == null) {
                    m_instance = new ResourceManager();
                }
                return m_instance;
            }
        }

        private void IncDependedLoadingCount(AssetCache cache) {
            cache.IncDependedLoadingCount();
        }

        /// <summary>
        /// Increments every dependency below cache, recursively, but not cache itself. This is used
        /// when a request is served without walking the dependency tree (a cache hit or a joined
        /// load), so the counts match what DecDependedLoadingCountRecursively later removes from
        /// the whole tree. A dependency reached through two branches is counted once per branch.
        /// Every dependency path must already be in m_assetCacheMap, or the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        private void IncChildrenDependedLoadingCount(AssetCache cache) {
            if (cache.assetDepends != null) {
                foreach (ECAssetBundleHeader.DepInfo dep in cache.assetDepends.deps) {
                    AssetCache depCache = m_assetCacheMap[dep.path];
                    IncDependedLoadingCount(depCache);
                    IncChildrenDependedLoadingCount(depCache);
                }
            }
        }

        /// <summary>
        /// Undoes one top-level request: it decrements cache and every dependency beneath it,
        /// visiting shared dependencies once per path through the tree, the same way the increments
        /// were made.
        /// </summary>
        private void DecDependedLoadingCountRecursively(AssetCache cache) {
            cache.DecDependedLoadingCount();
            if (cache.assetDepends != null) {
                foreach (ECAssetBundleHeader.DepInfo dep in cache.assetDepends.deps) {
                    AssetCache depCache = m_assetCacheMap[dep.path];
                    DecDependedLoadingCountRecursively(depCache);
                }
            }
        }

        /// <summary>
        /// LRU ages are measured in rendered frames rather than seconds, so the idle thresholds in
        /// ShouldReleaseLRUCache are frame counts.
        /// </summary>
        private int GetTime() {
            return Time.frameCount;
        }

        /// <summary>
        /// Linked entries are told apart from detached ones by their links; RemoveCacheFromLRU
        /// nulls both links of a removed entry.
        /// </summary>
        private bool IsCacheInLRU(AssetCache cache) {
            return cache.prevLRUCache != null && cache.nextLRUCache != null;
        }

        /// <summary>
        /// Precondition: cache is linked. A detached entry has null neighbours, and this throws
        /// NullReferenceException.
        /// </summary>
        private void RemoveCacheFromLRU(AssetCache cache) {
            AssetCache prev = cache.prevLRUCache;
            AssetCache next = cache.nextLRUCache;
            prev.nextLRUCache = next;
            next.prevLRUCache = prev;
            cache.prevLRUCache = null;
            cache.nextLRUCache = null;
            m_assetLRUCacheCount--;
        }

        /// <summary>
        /// Inserts just before the rear sentinel, making cache the most recently used entry.
        /// Precondition: cache is not already linked, otherwise the count and links no longer
        /// agree.
        /// </summary>
        private void PushBackCacheToLRU(AssetCache cache) {
            AssetCache prev = m_assetLRUCacheRear.prevLRUCache;
            AssetCache next = m_assetLRUCacheRear;
            prev.nextLRUCache = cache;
            next.prevLRUCache = cache;
            cache.prevLRUCache = prev;
            cache.nextLRUCache = next;
            m_assetLRUCacheCount++;
        }

        private void MoveLRUCacheToRear(AssetCache cache) {
            RemoveCacheFromLRU(cache);
            PushBackCacheToLRU(cache);
        }

        /// <summary>
        /// Marks cache and all its dependencies as just used and moves each linked one to the rear,
        /// so the release coroutine reaches it last. Entries that are not in the list are not
        /// added.
        /// </summary>
        private void RefreshLRUAccessTimeRecursively(AssetCache cache) {
            if (IsCacheInLRU(cache)) {
                cache.LRUAccessTime = GetTime();
                MoveLRUCacheToRear(cache);
            }
            if (cache.assetDepends != null) {
                foreach (ECAssetBundleHeader.DepInfo dep in cache.assetDepends.deps) {
                    AssetCache depCache = m_assetCacheMap[dep.path];
                    RefreshLRUAccessTimeRecursively(depCache);
                }
            }
        }

        /// <summary>
        /// Closes the bundle of path and of every dependency beneath it when no request holds that
        /// entry and it is not marked keep. An entry without a header is skipped itself but still
        /// recursed into. Loaded assets stay alive because UnloadAssetBundle uses Unload(false).
        /// Every path must be in the map, or the indexer throws.
        /// </summary>
        private void UnloadCachedBundleRecursively(string path) {
            AssetCache cache = m_assetCacheMap[path];
            if (cache != null && cache.assetDepends != null && cache.dependedLoadingCount == 0 && !ShouldKeepBundle(cache)) {
                if (m_bEnableLog && cache.AssetBundle != null) {
                    Log("UnloadAssetBundle: " + path + "@ " + Time.realtimeSinceStartup);
                }
                cache.UnloadAssetBundle();
            }
            if (cache.assetDepends != null) {
                foreach (ECAssetBundleHeader.DepInfo dep in cache.assetDepends.deps) {
                    UnloadCachedBundleRecursively(dep.path);
                }
            }
        }

        /// <summary>
        /// True when the bundle header carries the DonotRelease option or the path was registered
        /// through AddDonotReleaseOrResolveDepResPath.
        /// </summary>
        private bool ShouldKeepCache(AssetCache cache) {
            if (cache.assetDepends != null && (cache.assetDepends.option & ECAssetBundleHeader.BundleOption.DonotRelease) == ECAssetBundleHeader.BundleOption.DonotRelease) {
                return true;
            }
            if (m_donotReleaseOrResolveDepResPathSet.Contains(cache.path)) {
                return true;
            }
            return false;
        }

        private bool ShouldKeepBundle(AssetCache cache) {
            return ShouldKeepInLRU(cache.Asset) || ShouldKeepCache(cache);
        }

        private static bool ShouldKeepInLRU(Object asset) {
            return false;
        }

        /// <summary>
        /// Single-path async load at resolve level None: it is answered within the call when a
        /// ready asset is cached, otherwise it is queued as main-thread work.
        /// </summary>
        public static void AsyncLoadResource(string path, bool syncIO, bool createImmediate, Action<Object> onLoadFinish) {
            AsyncLoadOrResolveResourceInternal(path, syncIO, createImmediate, ResolveLevel.None, onLoadFinish);
        }

        /// <summary>
        /// Synchronous load. ret is set only if the callback fires before LoadOrResolveResource
        /// returns. If the entry is already mid-load, or the main asset goes through the
        /// AsyncLoadAsset coroutine (file-created bundle or EnablePauseFlag), the callback fires
        /// later and this returns null.
        /// </summary>
        public static Object LoadResource(string path) {
            Object ret = null;
            Action<Object> onLoaded = asset => {
                ret = asset;
            };
            if (m_bEnableLog) {
                m_lastLoadBeginTime = Time.realtimeSinceStartup;
            }
            LoadOrResolveResource(false, path, true, true, ResolveLevel.None, onLoaded, 0, string.Empty);
            if (m_bEnableLog) {
                float elapsed = Time.realtimeSinceStartup - m_lastLoadBeginTime;
                m_totalLoadTime += elapsed;
                Log(string.Format("LoadRes: {0} @ {1} ms", path, elapsed * 1000f));
            }
            return ret;
        }

        /// <summary>
        /// path is unified before the lambda captures it, so the cleanup uses the same key the load
        /// stored. When the top-level wrapper calls this lambda, the request counts have already
        /// been released, so UnloadCachedBundleRecursively can close this bundle and its
        /// dependencies before onLoadFinish runs.
        /// </summary>
        public static void AsyncLoadResourceAndCleanUp(string path, bool syncIO, bool createImmediate, Action<Object> onLoadFinish) {
            path = UnifyPath(path);
            AsyncLoadOrResolveResourceInternal(path, syncIO, createImmediate, ResolveLevel.None, asset => {
                Instance.UnloadCachedBundleRecursively(path);
                onLoadFinish(asset);
            });
        }

        /// <summary>
        /// Same as LoadResource, and afterwards closes the bundles of path and its dependencies
        /// that no request holds; the returned asset stays loaded.
        /// </summary>
        public static Object LoadResourceAndCleanUp(string path) {
            Object ret = null;
            Action<Object> onLoaded = asset => {
                ret = asset;
            };
            path = UnifyPath(path);
            if (m_bEnableLog) {
                m_lastLoadBeginTime = Time.realtimeSinceStartup;
            }
            LoadOrResolveResource(false, path, true, true, ResolveLevel.None, onLoaded, 0, string.Empty);
            if (m_bEnableLog) {
                float elapsed = Time.realtimeSinceStartup - m_lastLoadBeginTime;
                m_totalLoadTime += elapsed;
                Log(string.Format("LoadRes: {0} @ {1} ms", path, elapsed * 1000f));
            }
            Instance.UnloadCachedBundleRecursively(path);
            return ret;
        }

        private static ResolveLevel IncreaseResolveLevel(ResolveLevel level) {
            return ResolveLevel.All;
        }

        /// <summary>
        /// Returns true only for an entry whose header marks it as a material and whose live
        /// Material has a texture bound for every named dependency; any other entry returns false.
        /// Example: named deps _MainTex and _BumpMap with _BumpMap unbound give false.
        /// </summary>
        private static bool IsMaterialHasAllTexture(AssetCache cache) {
            if (cache.assetDepends != null && cache.assetDepends.specialType == ECAssetBundleHeader.BundleSpecialType.Material) {
                Material material = cache.Asset as Material;
                if (material != null) {
                    bool missingTexture = false;
                    foreach (ECAssetBundleHeader.DepInfo dep in cache.assetDepends.deps) {
                        if (!string.IsNullOrEmpty(dep.name) && material.GetTexture(dep.name) == null) {
                            missingTexture = true;
                            break;
                        }
                    }
                    if (m_bEnableLog) {
                        Log("Check Material HasAllTexture: " + cache.path + ": " + !missingTexture);
                    }
                    return !missingTexture;
                }
            }
            return false;
        }

        /// <summary>
        /// Gate for handing out a cached Material: a complete material has its properties copied
        /// onto itself by ReloadProperty before reuse.
        /// </summary>
        private static bool MakeSureIsMaterialAndHasAllTexture(AssetCache cache) {
            if (!IsMaterialHasAllTexture(cache)) {
                return false;
            }
            ReloadProperty(cache.Asset);
            return true;
        }

        /// <summary>
        /// Cache keys are lowercase with forward slashes, so UI\Icon.PNG becomes ui/icon.png. A
        /// null path throws NullReferenceException.
        /// </summary>
        public static string UnifyPath(string path) {
            return path.ToLower().Replace('\\', '/');
        }

        private static void PromptIfLoadDependFailed(string path, Object dependAsset) {
            if (dependAsset == null) {
                Debug.LogWarning("Failed to resolve dependency when loading " + path);
            }
        }

        /// <summary>
        /// Logs and swallows any exception thrown by the callback so it does not propagate into the
        /// loader code that invoked it. With a multicast delegate, a throwing handler still stops
        /// the handlers after it.
        /// </summary>
        private static void ProtectedOnLoadFinish(string path, Action<Object> onLoadFinish, Object asset, bool noCache = false) {
            try {
                onLoadFinish(asset);
            } catch (Exception e) {
                Debug.LogWarning("Failed to invoke callback when loading: " + path);
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Fast path for async requests. It returns null when resolveLevel is above None, the path
        /// is unknown, the entry is still loading, its weak asset has been collected, or it is an
        /// incomplete material. cache is set whenever the path is in the map, even when null is
        /// returned.
        /// </summary>
        private static Object GetResourceInCache(string path, ResolveLevel resolveLevel, out AssetCache cache) {
            cache = null;
            if (path == null) {
                return null;
            }
            if (resolveLevel > ResolveLevel.None) {
                return null;
            }
            path = UnifyPath(path);
            if (!Instance.m_assetCacheMap.TryGetValue(path, out cache)) {
                return null;
            }
            Object asset = cache.GetAssetIfReady();
            if (!(asset is Material) || MakeSureIsMaterialAndHasAllTexture(cache)) {
                return asset;
            }
            return null;
        }

        /// <summary>
        /// Release needs at least 20 idle frames and at least 50 listed entries. Past that, the
        /// normalised idle time (0 at 20, 1 at 2400 frames) times the normalised count (0 at 50, 1
        /// at 100) must exceed 0.618. Example: 1210 idle frames with 100 entries gives 0.5 x 1.0 =
        /// 0.5, so the entry is kept; 2400 frames with 90 entries gives 1.0 x 0.8 = 0.8, so it is
        /// released. Neither factor is capped at 1.
        /// </summary>
        private bool ShouldReleaseLRUCache(AssetCache cache, int curTime) {
            int minIdleTime = 20;
            int maxIdleTime = 2400;
            int minCacheCount = 50;
            int maxCacheCount = 100;
            int idleTime = curTime - cache.LRUAccessTime;
            if (idleTime < minIdleTime) {
                return false;
            }
            if (m_assetLRUCacheCount < minCacheCount) {
                return false;
            }
            double idleFactor = (double)(idleTime - minIdleTime) / (double)(maxIdleTime - minIdleTime);
            double countFactor = (double)(m_assetLRUCacheCount - minCacheCount) / (double)(maxCacheCount - minCacheCount);
            return idleFactor * countFactor > 0.618;
        }

        /// <summary>
        /// Runs forever, scanning from the least recently used end about every 1.359 seconds.
        /// Entries held by a request are skipped and stay linked, and entries whose bundle is
        /// already closed are unlinked. The scan stops at the first open bundle that is not yet
        /// due, since entries after it were accessed later.
        /// </summary>
        private IEnumerator ReleaseLRUCacheCoroutine() {
            while (true) {
                int curTime = GetTime();
                AssetCache cache = m_assetLRUCacheHead.nextLRUCache;
                while (cache != m_assetLRUCacheRear) {
                    AssetCache curCache = cache;
                    // Advance before any unlink, because RemoveCacheFromLRU nulls curCache's
                    // links.
                    cache = cache.nextLRUCache;
                    if (curCache.dependedLoadingCount == 0) {
                        if (curCache.AssetBundle != null) {
                            if (ShouldReleaseLRUCache(curCache, curTime)) {
                                curCache.UnloadAssetBundle();
                                RemoveCacheFromLRU(curCache);
                            } else {
                                break;
                            }
                        } else {
                            RemoveCacheFromLRU(curCache);
                        }
                    }
                }
                yield return new WaitForSeconds(1.359f);
            }
        }

        /// <summary>
        /// Polls once per frame until no unused-asset unload is in progress, then runs onFinish.
        /// </summary>
        private static IEnumerator WaitForUnloadUnusedAssets(Action onFinish) {
            while (IsUnloadingUnusedAssets) {
                yield return null;
            }
            onFinish();
        }

        /// <summary>
        /// Entry point for every load, top-level and dependency. dependLevel 0 marks a top-level
        /// request: it raises the global loading count and wraps onLoadFinish. When the whole tree
        /// is done, the wrapper releases the counts taken along the way, refreshes the tree's LRU
        /// positions and lowers the global count before the caller's callback runs. Dependency
        /// requests pass their callback through unchanged.
        /// </summary>
        private static void LoadOrResolveResource(bool bAsync, string path, bool syncIO, bool createImmediate, ResolveLevel resolveLevel, Action<Object> onLoadFinish, int dependLevel, string parentPath) {
            Action<Object> onLoadFinishEx;
            path = UnifyPath(path);
            if (dependLevel == 0) {
                IncLoadingResourceCount();
                onLoadFinishEx = asset => {
                    // The entry exists by now, because LoadOrResolveResourceInternal adds it
                    // before any callback can fire.
                    AssetCache cache = Instance.m_assetCacheMap[path];
                    Instance.DecDependedLoadingCountRecursively(cache);
                    Instance.RefreshLRUAccessTimeRecursively(cache);
                    DecLoadingResourceCount();
                    onLoadFinish(asset);
                };
            } else {
                onLoadFinishEx = onLoadFinish;
            }
            // Async requests are handed to ResourceLoader's task queue as main-thread work and
            // deferred further while unused assets are being unloaded; sync requests run inline.
            if (bAsync) {
                if (IsUnloadingUnusedAssets) {
                    ResourceLoader.GetTaskQueue().AddCoroutineInMainThread(WaitForUnloadUnusedAssets(() => {
                        LoadOrResolveResourceInternal(bAsync, path, syncIO, createImmediate, resolveLevel, onLoadFinishEx, dependLevel, parentPath);
                    }));
                } else {
                    ResourceLoader.GetTaskQueue().AddActionInMainThread(() => {
                        LoadOrResolveResourceInternal(bAsync, path, syncIO, createImmediate, resolveLevel, onLoadFinishEx, dependLevel, parentPath);
                    });
                }
            } else {
                LoadOrResolveResourceInternal(bAsync, path, syncIO, createImmediate, resolveLevel, onLoadFinishEx, dependLevel, parentPath);
            }
        }

        private static void checkres(string path, Type t, int dependLevel) {
            AssetCache cache;
            if (!Instance.m_assetCacheMap.TryGetValue(path, out cache)) {
                return;
            }
            Object asset = cache.Asset;
            if (asset != null && asset.GetType() == t) {
                Debug.LogError(path + asset.GetType().ToString() + dependLevel);
            }
        }

        /// <summary>
        /// Coroutine that loads the bundle's asset named "1" without blocking. With EnablePauseFlag
        /// on, paths with the listed extensions first wait for GetPauseFlag to release them and
        /// then report their path. A null request or asset is logged and onFinish receives null, so
        /// the cache entry still finishes loading.
        /// </summary>
        private static IEnumerator AsyncLoadAsset(AssetBundle bundle, Action<Object> onFinish, string path) {
            if (EnablePauseFlag) {
                if (path.EndsWith(".png.u3dext") || path.EndsWith(".tga.u3dext") || path.EndsWith(".bytes.u3dext") || path.EndsWith(".mp3.u3dext")) {
                    while (GetPauseFlag()) {
                        yield return null;
                    }
                    Debug.LogWarning(path);
                    EntryPoint.DebugString = path;
                }
            }
            CheckDependBundlesInCache(path);
            AssetBundleRequest request = bundle.LoadAsync("1", typeof(Object));
            if (request == null) {
                Debug.LogWarning("Failed to LoadAsync with name '1' from: " + path);
                if (onFinish != null) {
                    onFinish(null);
                }
                yield break;
            }
            while (!request.isDone) {
                yield return null;
            }
            Object asset = request.asset;
            if (asset == null) {
                Debug.LogWarning("LoadAsync with name '1' return null:" + path);
            }
            if (m_bEnableLog) {
                Log("AsyncLoadAsset finish: " + path + "@ " + Time.realtimeSinceStartup);
            }
            if (onFinish != null) {
                onFinish(asset);
            }
        }

        /// <summary>
        /// Copies the material's properties onto itself; non-material and null assets are ignored.
        /// </summary>
        private static void ReloadProperty(Object asset) {
            Material material = asset as Material;
            if (material != null) {
                material.CopyPropertiesFromMaterial(material);
            }
        }

        /// <summary>
        /// Ends a load. It clears bLoading first so callbacks see the entry as ready. For each
        /// request that joined while loading, it then increments the dependency tree once, because
        /// those requests skipped the tree walk but are still released through it on completion.
        /// Pending callbacks are detached before being invoked, so a callback that requests the
        /// same path starts with the empty onLoadFinish the new-load check requires.
        /// </summary>
        private static void CacheFinishLoading(AssetCache cache, Object asset) {
            cache.bLoading = false;
            for (int i = 0; i < cache.concurrentLoadingCount; i++) {
                Instance.IncChildrenDependedLoadingCount(cache);
            }
            cache.concurrentLoadingCount = 0;
            if (cache.AssetBundle != null && ShouldKeepInLRU(asset) && !Instance.IsCacheInLRU(cache)) {
                Instance.PushBackCacheToLRU(cache);
            }
            Action<Object> onLoadFinish = cache.onLoadFinish;
            cache.onLoadFinish = null;
            if (onLoadFinish != null) {
                ProtectedOnLoadFinish(cache.path, onLoadFinish, asset, true);
            }
        }

        /// <summary>
        /// Core of a load. It creates the entry on first sight with an empty weak reference and
        /// counts this request against it. Then it takes one of three paths: join an in-flight load
        /// by appending the callback; answer from a live asset, counting its children because the
        /// walk is skipped; or start loading. Starting opens the bundle if needed, loads every
        /// dependency one level deeper and finishes with FinishLoadingMainAsset.
        /// </summary>
        private static void LoadOrResolveResourceInternal(bool bAsync, string path, bool syncIO, bool createImmediate, ResolveLevel resolveLevel, Action<Object> onLoadFinish, int dependLevel, string parentPath) {
            if (path == null) {
                throw new ArgumentNullException("AsyncLoadOrResolveResource, path is null");
            }
            AssetCache cache;
            if (!Instance.m_assetCacheMap.TryGetValue(path, out cache)) {
                cache = new AssetCache();
                cache.path = path;
                cache.asset = new WeakReference(null);
                Instance.m_assetCacheMap.Add(path, cache);
            }
            Instance.IncDependedLoadingCount(cache);
            // Joined requests are counted in concurrentLoadingCount so CacheFinishLoading can add
            // their dependency counts later.
            if (cache.bLoading) {
                cache.concurrentLoadingCount++;
                cache.onLoadFinish += asset => onLoadFinish(asset);
                return;
            }
            Object existingAsset = cache.Asset;
            if (existingAsset != null) {
                // Plain requests take any live non-material asset, or a material whose named
                // textures are all bound.
                if (resolveLevel <= ResolveLevel.None) {
                    if (!(existingAsset is Material) || MakeSureIsMaterialAndHasAllTexture(cache)) {
                        Instance.IncChildrenDependedLoadingCount(cache);
                        ProtectedOnLoadFinish(path, onLoadFinish, existingAsset, false);
                        return;
                    }
                }
                // Otherwise, while the bundle is still open, a complete material or a path in the
                // do-not-release set is still served without reloading.
                if (cache.AssetBundle != null) {
                    if (MakeSureIsMaterialAndHasAllTexture(cache) || Instance.m_donotReleaseOrResolveDepResPathSet.Contains(path)) {
                        Instance.IncChildrenDependedLoadingCount(cache);
                        ProtectedOnLoadFinish(path, onLoadFinish, existingAsset, false);
                        return;
                    }
                }
            }
            cache.bLoading = true;
            cache.concurrentLoadingCount = 0;
            // Invariant: an entry that is not loading has no pending callbacks, because
            // CacheFinishLoading clears them.
            if (cache.onLoadFinish != null) {
                throw new Exception("cache.onLoadFinish should be null, got " + cache.onLoadFinish.ToString());
            }
            cache.onLoadFinish += onLoadFinish;

            // Runs once the bundle is open, either newly (bLoadNew true) or reused. The last
            // argument is the createFromFile flag, passed on as isAsync to pick the coroutine path
            // in FinishLoadingMainAsset. A null bundle finishes the entry with null for every
            // waiting callback.
            Action<bool, AssetBundle, ECAssetBundleHeader, bool> onAssetBundleOK = (bLoadNew, assetBundle, assetDepends, isAsync) => {
                if (assetBundle == null) {
                    Debug.LogWarning("Failed to load assetbundle file: " + path);
                    cache.asset.Target = null;
                    CacheFinishLoading(cache, null);
                    return;
                }
                cache.SetAssetBundle(assetBundle);
                cache.assetDepends = assetDepends;
                Action<Object> onDependsOK = manuallyLoadedAsset => {
                    FinishLoadingMainAsset(cache, path, assetBundle, bLoadNew, isAsync, manuallyLoadedAsset);
                };
                // Without dependencies, the main asset is loaded straight away.
                if (assetDepends == null || assetDepends.deps.Length == 0) {
                    onDependsOK(null);
                    return;
                }
                // Shared countdown captured by every dependency callback. The last one to finish
                // triggers the main asset, whether dependencies complete synchronously inside the
                // loop below or later.
                int leftDependsCount = assetDepends.deps.Length;
                // Material bundles: dependencies with a name are textures for that material
                // property and are collected by index, while the assets of the others are not
                // kept. Once all are done, the material is loaded synchronously from the bundle,
                // each named texture is bound, and the result is passed on as the manually loaded
                // asset.
                if (assetDepends.specialType == ECAssetBundleHeader.BundleSpecialType.Material) {
                    Object[] dependAssets = new Object[assetDepends.deps.Length];
                    Action onMaterialDependsOK = () => {
                        Material material = assetBundle.Load("1") as Material;
                        for (int texIndex = 0; texIndex < assetDepends.deps.Length; texIndex++) {
                            ECAssetBundleHeader.DepInfo texDep = assetDepends.deps[texIndex];
                            if (!string.IsNullOrEmpty(texDep.name)) {
                                Texture texture = dependAssets[texIndex] as Texture;
                                material.SetTexture(texDep.name, texture);
                            }
                        }
                        ReloadProperty(material);
                        onDependsOK(material);
                    };
                    for (int depIndex = 0; depIndex < assetDepends.deps.Length; depIndex++) {
                        // Copied for each iteration so each callback writes its own slot.
                        int dependIndex = depIndex;
                        ECAssetBundleHeader.DepInfo depend = assetDepends.deps[dependIndex];
                        if (!string.IsNullOrEmpty(depend.name)) {
                            LoadOrResolveResource(bAsync, depend.path, syncIO, createImmediate, ResolveLevel.None, dependAsset => {
                                PromptIfLoadDependFailed(path, dependAsset);
                                dependAssets[dependIndex] = dependAsset;
                                leftDependsCount--;
                                // A named dependency that is not a Texture ends up bound as null
                                // and is logged as an error.
                                if ((dependAsset as Texture) == null) {
                                    Debug.LogError("Failed to load texture bundle: " + depend.path + " for material: " + path);
                                }
                                if (leftDependsCount == 0) {
                                    onMaterialDependsOK();
                                }
                            }, dependLevel + 1, parentPath);
                        } else {
                            LoadOrResolveResource(bAsync, depend.path, syncIO, createImmediate, IncreaseResolveLevel(resolveLevel), dependAsset => {
                                PromptIfLoadDependFailed(path, dependAsset);
                                leftDependsCount--;
                                if (leftDependsCount == 0) {
                                    onMaterialDependsOK();
                                }
                            }, dependLevel + 1, parentPath);
                        }
                    }
                } else {
                    // Other bundles: all dependencies are loaded first, and the main asset is
                    // loaded from this bundle afterwards.
                    foreach (ECAssetBundleHeader.DepInfo dep in assetDepends.deps) {
                        LoadOrResolveResource(bAsync, dep.path, syncIO, createImmediate, IncreaseResolveLevel(resolveLevel), dependAsset => {
                            PromptIfLoadDependFailed(path, dependAsset);
                            leftDependsCount--;
                            if (leftDependsCount == 0) {
                                onDependsOK(null);
                            }
                        }, dependLevel + 1, parentPath);
                    }
                }
            };

            // An already open bundle is reused with its stored header and createFromFile flag,
            // skipping ResourceLoader.
            if (cache.AssetBundle != null) {
                onAssetBundleOK(false, cache.AssetBundle, cache.assetDepends, cache.createFromFile);
            } else {
                // Stores whether ResourceLoader created the bundle from a file, so a later reuse
                // picks the same main-asset path.
                Action<AssetBundle, ECAssetBundleHeader, bool> onBundleLoaded = (bundle, header, createFromFile) => {
                    cache.createFromFile = createFromFile;
                    if (m_bEnableLog) {
                        Log("LoadAssetBundle finish: " + path + "@ " + Time.realtimeSinceStartup);
                    }
                    onAssetBundleOK(true, bundle, header, createFromFile);
                };
                if (m_bEnableLog) {
                    Log("LoadAssetBundle begin: " + path + "@ " + Time.realtimeSinceStartup);
                }
                // LoadResource gets a result only when the immediate branch calls back before
                // returning.
                if (bAsync) {
                    ResourceLoader.AsyncLoadAssetBundle(path, syncIO, createImmediate, onBundleLoaded);
                } else {
                    ResourceLoader.LoadAssetBundleImmediate(path, onBundleLoaded);
                }
            }
        }

        /// <summary>
        /// Chooses how to obtain the main asset. It uses a material already assembled from its
        /// textures, the existing live non-material asset when the bundle was reused, the
        /// AsyncLoadAsset coroutine when the bundle came from a file or pausing is enabled, and
        /// otherwise a blocking Load of "1". Every path ends in onMainAssetLoaded, which stores the
        /// asset weakly and completes the entry.
        /// </summary>
        private static void FinishLoadingMainAsset(AssetCache cache, string path, AssetBundle assetBundle, bool bLoadNew, bool isAsync, Object manuallyLoadedAsset) {
            if (cache.AssetBundle == null) {
                Debug.LogWarning("asset bundle is null when loading asset: " + path);
            }
            Action<Object> onMainAssetLoaded = mainAsset => {
                if (mainAsset == null) {
                    Debug.LogError("Failed to load main asset of: " + path);
                }
                bool hadAsset = cache.Asset != null;
                cache.asset.Target = mainAsset;
                // Only an entry that had no live asset adds to the strong holder, so serving the
                // same asset again does not add a duplicate.
                if (mainAsset != null && !hadAsset && Instance.ShouldKeepCache(cache)) {
                    Instance.m_donotReleaseAssetHolder.Add(mainAsset);
                }
                if (m_bEnableLog) {
                    Log("LoadAsset finish: " + path + "@ " + Time.realtimeSinceStartup);
                }
                CacheFinishLoading(cache, mainAsset);
            };
            if (manuallyLoadedAsset != null) {
                onMainAssetLoaded(manuallyLoadedAsset);
            } else if (!bLoadNew && cache.Asset != null && !(cache.Asset is Material)) {
                onMainAssetLoaded(cache.Asset);
            } else if (isAsync || EnablePauseFlag) {
                ResourceLoader.GetTaskQueue().AddCoroutineInMainThread(AsyncLoadAsset(assetBundle, onMainAssetLoaded, path));
            } else {
                CheckDependBundlesInCache(path);
                Object loadedAsset = assetBundle.Load("1");
                if (loadedAsset == null) {
                    Debug.LogWarning("Failed to Load asset with name '1' from: " + path);
                }
                if (m_bEnableLog) {
                    Log("AssetBundle.Load finish: " + path + "@ " + Time.realtimeSinceStartup);
                }
                ReloadProperty(loadedAsset);
                onMainAssetLoaded(loadedAsset);
            }
        }

        /// <summary>
        /// Reports the time since m_lastAsyncLoadBeginTime. A negative start time marks a cache
        /// hit, and a negative elapsed value prints ??? instead of a duration.
        /// </summary>
        private static void LogAsyncLoadFinish(string path) {
            if (m_bEnableLog) {
                if (m_lastAsyncLoadBeginTime >= 0f) {
                    float elapsed = Time.realtimeSinceStartup - m_lastAsyncLoadBeginTime;
                    if (elapsed >= 0f) {
                        m_totalAsyncLoadTime += elapsed;
                        Log(string.Format("AsyncLoad: {0} @ {1} ms", path, elapsed * 1000f));
                    } else {
                        Log(string.Format("AsyncLoad: {0} @ ??? ms", path));
                    }
                } else {
                    Log(string.Format("AsyncLoad: {0} (cached)", path));
                }
            }
        }

        /// <summary>
        /// Async front door. A ready cached asset is delivered within this call, after the LRU
        /// positions of it and its dependencies are refreshed, and no request count is taken for
        /// it. A miss starts a top-level async load.
        /// </summary>
        private static void AsyncLoadOrResolveResourceInternal(string path, bool syncIO, bool createImmediate, ResolveLevel resolveLevel, Action<Object> onLoadFinish) {
            AssetCache cache;
            Object asset = GetResourceInCache(path, resolveLevel, out cache);
            if (asset != null) {
                if (m_bEnableLog) {
                    m_lastAsyncLoadBeginTime = -1f;
                }
                Instance.RefreshLRUAccessTimeRecursively(cache);
                LogAsyncLoadFinish(path);
                ProtectedOnLoadFinish(path, onLoadFinish, asset, false);
                return;
            }
            LoadOrResolveResource(true, path, syncIO, createImmediate, resolveLevel, onLoadFinish, 0, string.Empty);
        }

        /// <summary>
        /// Lazily creates a dedicated queue with ActionCountLimit 2 and hands onFinish to it as
        /// main-thread work.
        /// </summary>
        private static void AsyncFinishLoading(Action onFinish) {
            if (m_finishLoadingTaskQueue == null) {
                m_finishLoadingTaskQueue = new TaskQueue("AsyncFinishLoading");
                m_finishLoadingTaskQueue.ActionCountLimit = 2;
            }
            m_finishLoadingTaskQueue.AddActionInMainThread(onFinish);
        }

        /// <summary>
        /// Batch load. Results keep the input order regardless of completion order, and
        /// onLoadFinish fires once, when the last path finishes. With an empty array no load runs
        /// and onLoadFinish is never called. Cached paths complete synchronously during the loop.
        /// </summary>
        public static void AsyncLoadResource(string[] pathArr, bool syncIO, bool createImmediate, Action<Object[]> onLoadFinish) {
            int leftResourceCount = pathArr.Length;
            Object[] resultArr = new Object[pathArr.Length];
            for (int i = 0; i < pathArr.Length; i++) {
                int resIndex = i;
                string resPath = pathArr[resIndex];
                AsyncLoadResource(resPath, syncIO, createImmediate, asset => {
                    leftResourceCount -= 1;
                    resultArr[resIndex] = asset;
                    if (leftResourceCount == 0 && onLoadFinish != null) {
                        onLoadFinish(resultArr);
                    }
                });
            }
        }

        public static bool CheckDependBundlesInCache(string path) {
            return true;
        }

        /// <summary>
        /// Recursively checks that path is cached with an open bundle containing an asset named
        /// "1". Unless path is in the do-not-release set, every dependency beneath it is checked
        /// the same way. Logs the first failure, naming rootPath, and returns false.
        /// </summary>
        public static bool CheckDependBundlesInCache_inner(string path, string rootPath) {
            ResourceManager manager = Instance;
            AssetCache cache;
            if (!manager.m_assetCacheMap.TryGetValue(path, out cache)) {
                Debug.LogError("CheckDependBundlesInCache failed when loading: " + rootPath + ", resource not in cache: " + path);
                return false;
            }
            if (cache.AssetBundle == null) {
                Debug.LogError("CheckDependBundlesInCache failed when loading: " + rootPath + ", asset bundle not open: " + path);
                return false;
            }
            if (!cache.AssetBundle.Contains("1")) {
                Debug.LogError("CheckDependBundlesInCache failed when loading: " + rootPath + ", missing asset with name '1': " + path);
                return false;
            }
            if (!manager.m_donotReleaseOrResolveDepResPathSet.Contains(path)) {
                foreach (ECAssetBundleHeader.DepInfo dep in cache.assetDepends.deps) {
                    if (!CheckDependBundlesInCache_inner(dep.path, rootPath)) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Counts entries whose weakly held asset is still alive; entries whose assets were
        /// collected stay in the map.
        /// </summary>
        public static int AssetCacheSize {
            get {
                int count = 0;
                foreach (AssetCache cache in Instance.m_assetCacheMap.Values) {
                    if (cache.Asset != null) {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Counts entries whose bundle is still open, whether or not their asset is alive.
        /// </summary>
        public static int AssetBundleCacheSize {
            get {
                int count = 0;
                foreach (AssetCache cache in Instance.m_assetCacheMap.Values) {
                    if (cache.AssetBundle != null) {
                        count++;
                    }
                }
                return count;
            }
        }

        public static int DonotReleaseCacheSize {
            get {
                return Instance.m_donotReleaseAssetHolder.Count;
            }
        }

        /// <summary>
        /// Only lowercases, so a path with backslashes will not match the keys UnifyPath produces.
        /// The strong hold applies when an entry first stores an asset, so register the path before
        /// it is loaded.
        /// </summary>
        public static void AddDonotReleaseOrResolveDepResPath(string path) {
            Instance.m_donotReleaseOrResolveDepResPathSet.Add(path.ToLower());
        }

        /// <summary>
        /// Closes the bundle of every entry whose weak asset has been collected, ignoring request
        /// counts and keep flags; the entries stay in the map.
        /// </summary>
        public static void UnloadUsedResources() {
            foreach (AssetCache cache in Instance.m_assetCacheMap.Values) {
                cache.UnloadUnusedAssetBundle();
            }
        }

        /// <summary>
        /// Async loads started while this is true wait in WaitForUnloadUnusedAssets; every Inc must
        /// be paired with a Dec.
        /// </summary>
        public static bool IsUnloadingUnusedAssets {
            get {
                return m_UnloadingUnusedAssetsCount > 0;
            }
        }

        public static void IncUnloadingUnusedAssetsCount() {
            m_UnloadingUnusedAssetsCount++;
        }

        public static void DecUnloadingUnusedAssetsCount() {
            m_UnloadingUnusedAssetsCount--;
        }

        /// <summary>
        /// True while any top-level load is between its start and its final callback.
        /// </summary>
        public static bool IsLoadingResource {
            get {
                return m_LoadingResourceCount > 0;
            }
        }

        public static void IncLoadingResourceCount() {
            m_LoadingResourceCount++;
        }

        public static void DecLoadingResourceCount() {
            m_LoadingResourceCount--;
        }

        /// <summary>
        /// Lists the keys of entries with an open bundle as a single warning.
        /// </summary>
        public static void PrintAllResources() {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, AssetCache> entry in Instance.m_assetCacheMap) {
                if (entry.Value.AssetBundle != null) {
                    sb.AppendLine(entry.Key);
                }
            }
            Debug.LogWarning("Cached Bundle: \n" + sb);
        }

        /// <summary>
        /// Counts live cached assets that match pred; pred only ever sees non-null assets.
        /// </summary>
        public static int GetResourceCacheCount(Func<Object, bool> pred) {
            int count = 0;
            foreach (AssetCache cache in Instance.m_assetCacheMap.Values) {
                Object asset = cache.Asset;
                if (asset != null && pred(asset)) {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Drops the strong holder first so nothing keeps the weak references alive. It then closes
        /// every bundle, clears each weak reference and empties the map.
        /// </summary>
        public static void UnloadAllResources() {
            Instance.m_donotReleaseAssetHolder.Clear();
            foreach (AssetCache cache in Instance.m_assetCacheMap.Values) {
                cache.Unload();
            }
            Instance.m_assetCacheMap.Clear();
        }

        /// <summary>
        /// bPrint is applied on every call, and the rest runs only when the enabled state changes.
        /// Turning logging on clears the buffer and totals and sets the async start time to -1.
        /// Turning it off appends the three totals, in milliseconds, to the buffer.
        /// </summary>
        public static void EnableLog(bool bEnable, bool bPrint) {
            m_bPrintLog = bPrint;
            if (bEnable == m_bEnableLog) {
                return;
            }
            m_bEnableLog = bEnable;
            if (bEnable) {
                m_logs.Remove(0, m_logs.Length);
                m_logs.AppendLine("===========Reslog==========");
                m_totalAsyncLoadTime = 0f;
                m_lastAsyncLoadBeginTime = -1f;
                m_totalLoadTime = 0f;
                m_totalCreateFromMemoryImmediateEndTime = 0f;
            } else {
                m_logs.AppendFormat("total load time: {0} ms", m_totalLoadTime * 1000f);
                m_logs.AppendLine();
                m_logs.AppendFormat("total async load time: {0} ms", m_totalAsyncLoadTime * 1000f);
                m_logs.AppendLine();
                m_logs.AppendFormat("total CreateFromMemoryImmediate time: {0} ms", m_totalCreateFromMemoryImmediateEndTime * 1000f);
                m_logs.AppendLine();
            }
        }

        /// <summary>
        /// Prefixes each line with the frame number, as in F120: text, and appends it to the buffer
        /// returned by GetLog.
        /// </summary>
        private static void Log(string str) {
            string line = string.Format("F{0}: {1}", Time.frameCount, str);
            m_logs.AppendLine(line);
            if (m_bPrintLog) {
                Debug.Log(line);
            }
        }

        public static string GetLog() {
            return m_logs.ToString();
        }

        /// <summary>
        /// Pairs with LogCreateFromMemoryImmediateEnd. Only one timing can be open at a time,
        /// because the start is kept in a single shared field.
        /// </summary>
        public static void LogCreateFromMemoryImmediateBegin() {
            if (m_bEnableLog) {
                m_lastCreateFromMemoryImmediateEndTime = Time.realtimeSinceStartup;
            }
        }

        public static void LogCreateFromMemoryImmediateEnd(string path) {
            if (m_bEnableLog) {
                float elapsed = Time.realtimeSinceStartup - m_lastCreateFromMemoryImmediateEndTime;
                m_totalCreateFromMemoryImmediateEndTime += elapsed;
                Log(string.Format("CreateFromMemoryImmediate: {0} @ {1} ms", path, elapsed * 1000f));
            }
        }

        /// <summary>
        /// Per-path cache record. The asset is held through a WeakReference, so it can be collected
        /// once nothing else references it unless the keep holder retains it. The bundle is owned
        /// here and closed with Unload(false), which leaves loaded objects alive. The record also
        /// carries the load state, pending callbacks, request count and LRU links.
        /// </summary>
        private class AssetCache {
            public string path;
            public WeakReference asset;
            private AssetBundle assetBundle;
            public ECAssetBundleHeader assetDepends;
            public bool createFromFile;
            /// <summary>
            /// bLoading, concurrentLoadingCount and onLoadFinish together describe an in-flight
            /// load and the requests waiting on it.
            /// </summary>
            public bool bLoading;
            public int concurrentLoadingCount;
            public Action<Object> onLoadFinish;
            /// <summary>
            /// Number of requests currently holding this entry; the LRU coroutine and
            /// UnloadCachedBundleRecursively leave the bundle open while it is above zero.
            /// </summary>
            public int dependedLoadingCount;
            public AssetCache prevLRUCache;
            public AssetCache nextLRUCache;
            /// <summary>
            /// Frame number of the last refresh, taken from Time.frameCount.
            /// </summary>
            public int LRUAccessTime;

            public void IncDependedLoadingCount() {
                dependedLoadingCount++;
            }

            /// <summary>
            /// Clamps at zero and logs an error when decremented more often than incremented.
            /// </summary>
            public void DecDependedLoadingCount() {
                dependedLoadingCount--;
                if (dependedLoadingCount < 0) {
                    Debug.LogError("bad dependedLoadingCount, something is wrong");
                    dependedLoadingCount = 0;
                }
            }

            /// <summary>
            /// Null once the weak target has been collected or cleared, or when the target is not a
            /// UnityEngine.Object.
            /// </summary>
            public Object Asset {
                get {
                    return asset.Target as Object;
                }
            }

            /// <summary>
            /// Hides the asset while a load is in progress, even if a previous asset is still
            /// alive.
            /// </summary>
            public Object GetAssetIfReady() {
                if (bLoading) {
                    return null;
                }
                return Asset;
            }

            public AssetBundle AssetBundle {
                get {
                    return assetBundle;
                }
            }

            /// <summary>
            /// Closes the previous bundle when a different one is set; setting the same bundle
            /// again does nothing.
            /// </summary>
            public void SetAssetBundle(AssetBundle value) {
                if (assetBundle != value) {
                    UnloadAssetBundle();
                    assetBundle = value;
                }
            }

            public void UnloadAssetBundle() {
                if (assetBundle != null) {
                    assetBundle.Unload(false);
                    assetBundle = null;
                }
            }

            /// <summary>
            /// Closes the bundle only after its asset has been collected.
            /// </summary>
            public void UnloadUnusedAssetBundle() {
                if (Asset == null) {
                    UnloadAssetBundle();
                }
            }

            /// <summary>
            /// Closes the bundle and clears the weak asset reference; the entry object itself stays
            /// usable.
            /// </summary>
            public void Unload() {
                UnloadAssetBundle();
                if (asset != null) {
                    asset.Target = null;
                }
            }
        }

        /// <summary>
        /// None lets a request use a live cached asset. A higher level skips GetResourceInCache and
        /// the first reuse check in LoadOrResolveResourceInternal.
        /// </summary>
        private enum ResolveLevel {
            None = 0,
            Children = 1,
            All = 2,
        }
    }
}
