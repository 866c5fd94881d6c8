/*
 * Adds a cached Resources.Load to ResourceManager: assets are kept by path in _loadeds and
 * returned from there on later calls.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public sealed partial class ResourceManager
{
    /// Resources.Load, cached by path in _loadeds (UnloadAsset drops it).
    public T Load<T>(string path) where T : Object
    {
        Object loaded;
        if (_loadeds.TryGetValue(path, out loaded))
        {
            // A cached asset of another type fails this cast, so it is loaded again and replaces
            // the cache entry.
            T cached = loaded as T;
            if (cached != null)
            {
                return cached;
            }
        }

        T asset = Resources.Load<T>(path);
        // Failed loads are not cached and are tried again on the next call.
        if (asset != null)
        {
            _loadeds[path] = asset;
        }
        return asset;
    }
}
