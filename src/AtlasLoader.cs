/*
 * A lazily created singleton that caches UIAtlas assets by name, loading each from Resources under
 * UI/Atlas the first time it is requested and logging when none is found.
 */
using System.Collections.Generic;
using UnityEngine;

public class AtlasLoader
{
    private Dictionary<string, UIAtlas> atlasBase = new Dictionary<string, UIAtlas>();
 
    private static AtlasLoader instance = null;
    public static AtlasLoader Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AtlasLoader();
            }
            return instance;
        }
    }

    /// <summary>
    /// 根据图集的名字获取图集
    /// </summary>
    public UIAtlas FindByName(string name)
    {
        //优先从容器中加载
        if (atlasBase.ContainsKey(name))
        {
            return atlasBase[name];
        }

        //没有加载过，从本地加载
        UIAtlas ap = Resources.Load("UI/Atlas/" + name, typeof(UIAtlas)) as UIAtlas;
        if (ap != null)
        {
            atlasBase.Add(name, ap);
            return ap;
        }

        // Failures are not cached, so a missing atlas is searched for in Resources again on every
        // call.
        Debug.Log("图集加载失败: " + name);
        return null;
    }
}
