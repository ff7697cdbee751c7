/*
 * Loads one named asset from a local ".unity3d" bundle for subclasses. StartLoad records whether a
 * TextAsset or a GameObject is wanted, along with a callback, then runs Load as a coroutine on
 * Boot.Instance. Load reads the file through WWW and loads the asset whose name equals the bundle
 * name. It stores that asset in assetConfig, or an instantiated copy in assetObject, then unloads
 * and disposes the bundle and calls back. The callback runs even after a failed read or load, so
 * subclasses must null-check the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 动态加载asset
/// </summary>
public class LoadAssetBundle
{
    #region 静态属性
    // 动态加载asset的目录
    protected string AssetbundleBaseURL
    {
        get
        {
            // Android and iPhone read bundles from persistentDataPath; every other platform, the
            // editor included, reads the Android folder under dataPath/Assetbundles.
            if (Application.platform == RuntimePlatform.Android)
                return "file://" + Application.persistentDataPath + "/"
                       + GlobalConst.DIR_ANDROID;
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                return "file://" + Application.persistentDataPath + "/"
                       + GlobalConst.DIR_IPHONE;
            else
                return "file://" + Application.dataPath + "/Assetbundles/" +
                       GlobalConst.DIR_ANDROID;
        }
    }
    #endregion

    #region 代理
    private AssetBundleBack assetBundleBack        = null;
    // 设置代理函数
    public delegate void AssetBundleBack();

    protected InitFinishBack initFinishBack = null;
    // 设置代理函数
    public delegate void InitFinishBack();
    #endregion

    #region 变量
    // 是否为预制物
    private bool            isPreb                          = false;
    // 资源名称
    private string targetName = string.Empty;
    // 下载连接
    private WWW             dataBase                        = null;
    // 配置文本 
    protected TextAsset      assetConfig = null;
    // 预制物 
    protected GameObject     assetObject = null;
    #endregion

    #region 属性
    protected float progress
    {
        get
        {
            // This is meaningful only during a download: dataBase is null before StartLoad runs
            // Load and again after Load disposes it.
            return dataBase.progress;
        }
    }
    #endregion

    #region 接口
    /// <summary>
    /// 开始下载
    /// </summary>
    /// <param name="isPrebFlag"></param>
    /// <param name="name"></param>
    /// <param name="abBack"></param>
    protected void StartLoad(bool isPrebFlag, string name, AssetBundleBack abBack)
    {
        isPreb = isPrebFlag;
        targetName = name;
        assetBundleBack = abBack;

        Boot.Instance.StartCoroutine(Load());
    }
    #endregion

    #region 动态加载
    /// <summary>
    /// loading场景加载
    /// </summary>
    /// <returns></returns>
    IEnumerator Load()
    {
        // 释放空间
        if (dataBase != null)
        {
            dataBase.Dispose();
            dataBase = null;
        }
        // Clearing both results first means a failed load leaves them null rather than still
        // holding the previous asset.
        if (assetConfig != null)
        {
            assetConfig = null;
        }
        if (assetObject != null)
        {
            assetObject = null;
        }

        string assetPath = AssetbundleBaseURL + targetName + GlobalConst.SUF_AB_UNITY3D;
        dataBase = new WWW(assetPath);
        yield return dataBase;

        if (dataBase != null && dataBase.error == null)
        {
            if (dataBase.assetBundle == null)
            {
                Debug.Log("AssetBundle is null!");
            }
            else if (dataBase.assetBundle.mainAsset == null)
            {
                Debug.Log("AssetBundle.mainAsset is null");
            }
            else
            {
                var bundle = dataBase.assetBundle;
                AssetBundleRequest bundleRequest;
                // 如果是配置文本
                if (!isPreb)
                {
                    bundleRequest = bundle.LoadAsync(targetName, typeof(TextAsset));
                }
                // 如果是预制物
                else
                {
                    bundleRequest = bundle.LoadAsync(targetName, typeof(GameObject));
                }
                yield return bundleRequest;
                if (bundleRequest.isDone)
                {
                    // 配置文本
                    if (!isPreb)
                    {
                        assetConfig = bundleRequest.asset as TextAsset;
                    }
                    // 预制物
                    else
                    {
                        // Prefabs are instantiated into the scene, so subclasses receive the new
                        // copy rather than the bundle's prefab.
                        assetObject = UnityEngine.Object.Instantiate(bundleRequest.asset) as GameObject;
                    }
                }
                else
                {
                    Debug.Log("Init Asset Error!");
                }
            }
            // 释放资源包
            if (dataBase.assetBundle != null)
            {
                // Unload(false) frees the bundle's own data but keeps objects already loaded from
                // it, so assetConfig and the instance stay usable.
                dataBase.assetBundle.Unload(false);
            }
            // 释放空间
            dataBase.Dispose();
            dataBase = null;
        }
        if (assetBundleBack != null)
        {
            assetBundleBack();
        }
    }
    #endregion
}
