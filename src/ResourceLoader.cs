using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads assets from Resources by path. Assets asked for with caching on are kept, so later
/// requests for the same path return the loaded asset without another load.
/// </summary>
public class ResourceLoader
{
    private Dictionary<string, Object> cache = new Dictionary<string, Object>();

    private static ResourceLoader _instance = null;
    public static ResourceLoader Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ResourceLoader();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The asset at path (null when there is none); with cache set it is kept for later calls.
    /// </summary>
    public Object GetResource(string path, bool cache)
    {
        Object res;
        if (this.cache.TryGetValue(path, out res) && res != null)
        {
            return res;
        }
        res = Resources.Load(path);
        if (cache && res != null)
        {
            this.cache[path] = res;
        }
        return res;
    }

    /// <summary>
    /// The prefab at path, kept for later calls; null when there is none.
    /// </summary>
    public GameObject LoadPrefab(string path)
    {
        return GetResource(path, true) as GameObject;
    }
}
