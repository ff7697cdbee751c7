/*
 * Gathers the logo objects under the scene root, one per child, in numbered order for the logo
 * manager to cycle.
 */
using System.Collections.Generic;
using UnityEngine;

public class LogoUI
{
    public List<GameObject> objLogoList = new List<GameObject>();

    public LogoUI()
    {
        Transform scene_root = UISystem.Instance.FindSceneRoot(UIName);
        // init logo gameobject list
        for (int i = 0; i < scene_root.childCount; i++)
        {
            // Children must be named Logo_01, Logo_02 and so on, up to the child count; index 0
            // looks up Logo_01.
            objLogoList.Add(scene_root.FindChild("Logo_" + (i + 1).ToString("D2")).gameObject);
        }
    }

    public static string UIName { get { return typeof(LogoUI).Name; } }
}
