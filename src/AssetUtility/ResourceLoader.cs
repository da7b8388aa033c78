/*
 * Loads asset bundle files that carry a text header. A file is taken from the persistent assets
 * folder if present there, otherwise from res_base under streaming assets. The header is split
 * off, and the remaining bytes become an AssetBundle named after the path. The callback is called
 * in every case, with nulls when the file could not be read; its last argument tells whether the
 * load went through the coroutine. The async path runs on the shared TaskQueue's runner and can
 * read the file on a worker thread.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

namespace AssetUtility {
    public static class ResourceLoader {
        private static TaskQueue m_taskQueue;

        /// <summary>
        /// Created on first use; every async load shares its runner.
        /// </summary>
        public static TaskQueue GetTaskQueue() {
            if (m_taskQueue == null) {
                m_taskQueue = new TaskQueue("ResourceLoader");
            }
            return m_taskQueue;
        }

        /// <summary>
        /// A file in the persistent folder takes precedence over the copy shipped under streaming
        /// assets.
        /// </summary>
        private static string GetBundleFilePath(string path) {
            string updated = Path.Combine(EntryPointParam.AssetsPath, path);
            if (File.Exists(updated)) {
                return updated;
            }
            return Path.Combine(Path.Combine(Application.streamingAssetsPath, EntryPoint.GetResBaseRelativePath()), path);
        }

        /// <summary>
        /// Read failures, a missing file included, give null instead of an exception.
        /// </summary>
        private static byte[] ReadBundleFile(string path) {
            try {
                return File.ReadAllBytes(GetBundleFilePath(path));
            } catch (IOException) {
                return null;
            } catch (UnauthorizedAccessException) {
                return null;
            }
        }

        private static void CreateBundle(string path, byte[] data, bool isAsync, Action<AssetBundle, ECAssetBundleHeader, bool> onLoaded) {
            if (data == null) {
                onLoaded(null, null, isAsync);
                return;
            }
            int bundleOffset;
            ECAssetBundleHeader header = ECAssetBundleHeader.Read(data, out bundleOffset);
            // Only the tail is kept: a 1000-byte file with bundleOffset 120 gives an 880-byte
            // bundle.
            byte[] bundleData = new byte[data.Length - bundleOffset];
            Array.Copy(data, bundleOffset, bundleData, 0, bundleData.Length);
            ResourceManager.LogCreateFromMemoryImmediateBegin();
            AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(bundleData);
            ResourceManager.LogCreateFromMemoryImmediateEnd(path);
            // When creation fails the callback still gets the parsed header with a null bundle.
            if (bundle != null) {
                bundle.name = path;
            }
            onLoaded(bundle, header, isAsync);
        }

        public static void LoadAssetBundleImmediate(string path, Action<AssetBundle, ECAssetBundleHeader, bool> onLoaded) {
            CreateBundle(path, ReadBundleFile(path), false, onLoaded);
        }

        public static void AsyncLoadAssetBundle(string path, bool syncIO, bool createImmediate, Action<AssetBundle, ECAssetBundleHeader, bool> onLoaded) {
            GetTaskQueue().StartCoroutine(AsyncLoadAssetBundleCoroutine(path, syncIO, createImmediate, onLoaded));
        }

        private static IEnumerator AsyncLoadAssetBundleCoroutine(string path, bool syncIO, bool createImmediate, Action<AssetBundle, ECAssetBundleHeader, bool> onLoaded) {
            byte[] data;
            if (syncIO) {
                data = ReadBundleFile(path);
            } else {
                // The file is read on the thread pool while the coroutine yields once per frame;
                // the bundle is then created back in the coroutine.
                Task<byte[]> read = Task.Run(() => ReadBundleFile(path));
                while (!read.IsCompleted) {
                    yield return null;
                }
                data = read.Result;
            }
            // Without createImmediate, creation waits one more frame after the data is ready.
            if (!createImmediate) {
                yield return null;
            }
            // isAsync is true here even when syncIO read the file directly.
            CreateBundle(path, data, true, onLoaded);
        }
    }
}
