/*
 * Applies device-wide startup settings through a singleton: Init keeps the screen awake, caps the
 * frame rate at 50, scales large screens down, classifies the device and picks the shader LOD from
 * the stored "Efx" preference. The tier starts as MiddleEnd and becomes LowEnd only on weak
 * hardware.
 */
using UnityEngine;

public class GameSetting
{
    enum Terminal
    {
        LowEnd,
        MiddleEnd,
        HighEnd
    }

    Terminal terminal = Terminal.MiddleEnd;

    GameSetting()
    {
        
    }

    static GameSetting _instance = null;
    public static GameSetting Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameSetting();
            }
            return _instance;
        }
    }

    public void Init()
    {
        // -1 is the value for never sleeping.
        Screen.sleepTimeout = -1;
        Application.targetFrameRate = 50;
        int width = Screen.currentResolution.width;
        int height = Screen.currentResolution.height;
        float ratio = (float)height / (float)width;
        float deviceRatio = 1.0f;

        int newW;
        int newH;
        // Screens under 640x960 keep their size. Portrait 1080x1920 has ratio 1.778 and becomes
        // 640x1137; landscape 1920x1080 has ratio 0.5625 and becomes 1706x960.
        if (width < 640 || height < 960)
        {
            newW = width;
            newH = height;
        }
        else if (ratio > deviceRatio)
        {
            newW = 640;
            newH = (int)(640 * ratio);
        }
        else
        {
            newH = 960;
            newW = (int)(960 / ratio);
        }

        Screen.SetResolution(newW, newH, true);

        // Both conditions must hold: fewer than four cores and less than 1024 MB of memory.
        if (SystemInfo.processorCount < 4 && SystemInfo.systemMemorySize< 1024)
        {
            terminal = Terminal.LowEnd;
        }

        SetGlobalMaximumLOD(terminal);
    }

    void SetGlobalMaximumLOD(Terminal t)
    {
        // A stored choice wins. Without one, low-end devices get 0 and all others get 1, and that
        // choice is saved. 0 maps to LOD 201 and 1 to 211; any other stored value leaves the LOD
        // unchanged.
        int lod = PlayerPrefs.GetInt("Efx", -1);
        if (lod == -1)
        {
            if (t == Terminal.LowEnd)
            {
                lod = 0;
            }
            else
            {
                lod = 1;
            }
            PlayerPrefs.SetInt("Efx", lod);
        }

        if (lod == 0)
        {
            Shader.globalMaximumLOD = 201;
        }
        else if (lod == 1)
        {
            Shader.globalMaximumLOD = 211;
        }
    }

    // 抗鋸齒
    void SetAntiAliasing(Terminal t)
    {
        // 0 turns multisampling off and 4 requests 4x.
        if (t == Terminal.LowEnd)
        {
            QualitySettings.antiAliasing = 0;
        }
        else
        {
            QualitySettings.antiAliasing = 4;
        }
    }

}
