/*
 * Static helpers used across the game: Hashtable and list updates, prefab instantiation under a
 * parent, conversion between a world camera and the NGUI UI camera, colour and angle math, file
 * hashing, storage paths, symmetric string encryption, global shader values and small UI setup
 * routines. The methods hold no state of their own. GetTablePath is the one BaseTable.Load uses to
 * place its table files, and SetWidgetShadow builds its colours through HSVToRGB. Several helpers
 * rely on singletons such as UISystem and LanguageManager being ready before they are called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Xml;

public class CommonFuns
{
    /// <summary>
    /// 加密KEY
    /// </summary>
    private const string EncryptKey = "YOUR_ENCRYPT_KEY_HERE";

    #region HashtableSetKV
    /// <summary>
    /// Inserts the key or overwrites its value; a repeated key never throws, unlike Hashtable.Add.
    /// </summary>
    public static void HashtableSetKV(Hashtable table, object key, object v)
    {
        if(table.ContainsKey(key))
        {
            table[key] = v;
        }
        else
        {
            table.Add(key, v);
        }
    }
    #endregion

    #region HashtableRemoveK
    /// <summary>
    /// Removing a key that is not present does nothing.
    /// </summary>
    public static void HashtableRemoveK(Hashtable table, object key)
    {
        if (table.ContainsKey(key))
        {
            table.Remove(key);
        }
        else
        {
            return;
        }
    }
    #endregion

    #region ListSetV

    /// <summary>
    /// Keeps the list free of duplicates; Contains scans the whole list on each call.
    /// </summary>
    public static void ListSetV(List<GameObject> list, GameObject v)
    {
        if(list.Contains(v))
        {
            return;
        }
        else
        {
            list.Add(v);
        }
    }

    #endregion

    #region CreateTableByKV
    public static Hashtable CreateTableByKV(string key, string value)
    {
        Hashtable table = new Hashtable();
        table.Add(key, value);

        return table;
    }
    #endregion

    #region GetXmlPath
    /// <summary>
    /// Prefixes a relative resource path, so "levels.xml" becomes "Xml/levels.xml".
    /// </summary>
    public static string GetXmlPath(string path)
    {
        string xmlPath = null;

        xmlPath = "Xml/" + path;


        return xmlPath;

    }
    #endregion

    #region InstantiateObject
    /// <summary>
    /// 实例化游戏对象
    /// </summary>
    /// <param name="prefab">预制游戏对象</param>
    /// <param name="parent">所要添加的根</param>
    /// <returns></returns>
    public static GameObject InstantiateObject(GameObject prefab, Transform parent)
    {
        if (prefab == null)
        {
            return null;
        }
        GameObject target = UnityEngine.Object.Instantiate(prefab) as GameObject;
        // Without a parent the clone keeps the prefab's transform as instantiated. With one,
        // setting transform.parent keeps the world transform, so local position, rotation and
        // scale are reset afterwards; the scale is copied from the prefab so the parent's scale
        // does not alter it.
        if (target != null && parent != null)
        {
            target.transform.parent = parent;
            target.transform.localPosition = Vector3.zero;
            target.transform.localRotation = Quaternion.identity;
            target.transform.localScale = prefab.transform.localScale;
        }
        return target;
    }
    #endregion

    public static GameObject InstantiateObject(GameObject prefab, Transform parent, Vector3 pos)
    {
        if (prefab == null)
        {
            return null;
        }
        GameObject target = UnityEngine.Object.Instantiate(prefab) as GameObject;
        if (target != null && parent != null)
        {
            target.transform.parent = parent;
            // Same as the overload above, except the clone is placed at the given local position
            // instead of the parent's origin.
            target.transform.localPosition = pos;
            target.transform.localRotation = Quaternion.identity;
            target.transform.localScale = prefab.transform.localScale;
        }
        return target;
    }

    public static GameObject InstantiateEffect(GameObject prefab, Transform parent)
    {
        if (prefab == null)
        {
            return null;
        }
        GameObject target = (UnityEngine.Object.Instantiate(prefab) as GameObject);
        if (target != null && parent != null)
        {
            // Unlike InstantiateObject, the rotation is not reset, so the clone's local rotation
            // is whatever keeps its world rotation under the new parent.
            target.transform.parent = parent;
            target.transform.localPosition = Vector3.zero;
            target.transform.localScale = prefab.transform.localScale;
        }
        return target;
    }
    #region Vector Tran not Anchor
    /// <summary>
    /// 世界坐标系转NGUI坐标系
    /// </summary>
    /// <param name="camera"></param>
    /// <param name="worldPos"></param>
    /// <returns></returns>
    public static Vector3 WorldToNguiPos(Camera camera, Vector3 worldPos)
    {
        // Projects the point to screen pixels with the game camera, sets depth to zero, then
        // unprojects through the UI camera, so a widget placed at the result lines up with the
        // world object on screen.
        Vector3 NguiPos = camera.WorldToScreenPoint(worldPos);
        NguiPos.z = 0;
        NguiPos = UISystem.Instance.uiCamera.ScreenToWorldPoint(NguiPos);
        return NguiPos;
    }
    /// <summary>
    /// NGUI坐标系转世界坐标系
    /// </summary>
    /// <param name="camera"></param>
    /// <param name="nguiPos"></param>
    /// <returns></returns>
    public static Vector3 NguiPosToWorld(Camera camera, Vector3 nguiPos)
    {
        Vector3 WorldPos = UISystem.Instance.uiCamera.WorldToScreenPoint(nguiPos);
        // The reverse path unprojects at a depth of 1 unit in front of the given camera, so the
        // result lies on that plane and not at the object's original depth.
        WorldPos.z = 1f;
        WorldPos = camera.ScreenToWorldPoint(WorldPos);
        return WorldPos;
    }

    // 重置物体的父子关系
    public static void ResetObjectParent(Transform child, Transform parent)
    {
        // Local scale is left as it is; only position and rotation are reset under the new parent.
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
    }

    public static void ResetObjectParent(Transform child, Transform parent, Vector3 v3Pos, Vector3 v3Rot)
    {
        child.parent = parent;
        child.localPosition = v3Pos;
        child.localEulerAngles = v3Rot;
    }
    #endregion


    #region SwipeSpriteDepth
    public static void SwipeSpriteDepth(UISprite left, UISprite right)
    {
        if (left == null || right == null)
        {
            Debug.Log("No found swipe sprite.");
            return;
        }

        // Swapping the two depths changes which sprite NGUI draws on top.
        int temp = left.depth;
        left.depth = right.depth;
        right.depth = temp;
    }
    #endregion


    /// <summary>
    /// 获取两点之间的夹角
    /// </summary>
    /// <param name="v3Start">起始点</param>
    /// <param name="v3End">终点</param>
    /// <returns></returns>
    public static float GetVecAngle(Vector3 v3Start, Vector3 v3End)
    {
        // Gives the direction from start to end as an angle from the +X axis, counterclockwise in
        // the XY plane, in the range 0 to 360. Example: start (0,0,0) and end (0,-1,0) give
        // Vector3.Angle 90, and because y is negative the result is 270.
        Vector3 v3VecNormal = (v3End - v3Start).normalized;

        float angle = Vector3.Angle(Vector3.right, v3VecNormal);

        if (v3VecNormal.y < 0.0f)
        {
            angle = 360.0f - angle;
        }

        return angle;
    }




    #region DestroyChildren
    public static void DestroyChildren(Transform parent)
    {
        if (parent != null)
        {
            int count = parent.childCount;
            // The loop runs backwards because DestroyImmediate removes the child at once, which
            // shifts the indices of the children after it.
            for (int i = count - 1; i >= 0; i--)
            {
                UnityEngine.Object.DestroyImmediate(parent.GetChild(i).gameObject);
            }
        }
    }
    #endregion


    #region SetShadowColor
    /// <summary>
    /// H is in degrees in [0,360), while S and V are in [0,1]; zero saturation gives a grey of
    /// level V.
    /// </summary>
    public static Color HSVToRGB(float H, float S, float V)
    {
        float R = 0, G = 0, B = 0;
        if (S == 0)
        {
            R = G = B = V;
        }
        else
        {
            H /= 60;
            // The integer part picks one of six 60-degree sectors. Example: H=120, S=1, V=1 gives
            // i=2, f=0, a=0, c=0, so the colour is R=0, G=1, B=0. An i of 6 or more matches no
            // case and leaves the colour black.
            int i = (int)H;
            float f = H - (float)i;
            float a = V * (1.0f - S);
            float b = V * (1.0f - S * f);
            float c = V * (1.0f - S * (1.0f - f));

            switch (i)
            {
                case 0 : R = V; G = c; B = a; break;
                case 1 : R = b; G = V; B = a; break;
                case 2 : R = a; G = V; B = c; break;
                case 3 : R = a; G = b; B = V; break;
                case 4 : R = c; G = a; B = V; break;
                case 5 : R = V; G = a; B = b; break;
            }
        }

        return new Color(R, G, B);
    }
    #endregion



    #region SetWidgetShadow
    public static void SetWidgetShadow(GameObject go, bool shadow, bool click)
    {
        // The true argument includes inactive widgets, while the collider search below uses the
        // default and skips inactive objects.
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);

        foreach (UIWidget child in widgets)
        {
            if (shadow)
            {
                // Zero saturation makes these greys: a value of 0.5 dims the widgets and 1
                // restores white.
                child.color = CommonFuns.HSVToRGB(0f, 0f, 0.5f);
            }
            
            else
            {
                child.color = CommonFuns.HSVToRGB( 0f, 0f, 1f );
            }
        }

        BoxCollider[] boxs = go.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider box in boxs)
        {
            box.enabled = click;
        }
    }
    #endregion


    #region MD5

    /// <summary>
    /// 获取文件的MD5值
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="fileMD5"></param>
    /// <returns></returns>
    public static bool GetFileMD5( string filePath, out string fileMD5)
    {
        fileMD5 = string.Empty;

        if (!File.Exists(filePath))
        {
            return false;
        }

        MD5 md5 = new MD5CryptoServiceProvider();
        FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        byte[] retVal = md5.ComputeHash(fs);
        // BitConverter gives "AB-CD-..." pairs; removing the dashes leaves 32 uppercase hex
        // characters.
        fileMD5 = BitConverter.ToString(retVal).Replace("-", string.Empty);
        fs.Close();
        return true;

    }
    #endregion


    /// <summary>
    /// 获得沙河缓存目录
    /// </summary>
    public static string GetPersistentDataPath(string localPath = null)
    {
        string path = null;
        // localPath is appended as it is, so it must start with a path separator; null appends
        // nothing.
        path = Application.persistentDataPath + localPath;
        return path;
    }

    /// <summary>
    /// 从沙河缓存目录中删除文件
    /// </summary>
    public static void DeletePersistentFile(string fileName)
    {
        string fullPath = GetPersistentDataPath(fileName);
        if (File.Exists(fullPath))
        {
            File.Delete(fullPath);
        }
    }


    /// <summary>
    /// 处理第一次拷贝数据库,解决数据库不同步问题
    /// </summary>
    public static void CopyResXmlToPath(string targetPath, string resPath)
    {
        XmlDocument target = new XmlDocument();
        // A null resolver stops the document from fetching any external entities while it is
        // parsed.
        target.XmlResolver = null;
        TextAsset configDocText = Resources.Load(resPath, typeof(TextAsset)) as TextAsset;
        // The resource must exist as a TextAsset, since a failed load leaves configDocText null.
        target.LoadXml(configDocText.text);
        target.Save(targetPath);
    }

    /// <summary>
    /// 得到Key
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string[] GetKVFromText(string text, string splitStr)
    {
        string[] kvs = text.Split(new string[] {splitStr}, StringSplitOptions.None);
        return kvs;
    }


    /// <summary>
    /// 获得存档目录
    /// </summary>
    /// <returns></returns>
    public static string GetTablePath(string fileName)
    {
        String filePath= null;
        // Mobile builds keep tables under persistentDataPath, other platforms under dataPath; both
        // use a Documents folder, which is created if it is missing.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            filePath = Application.persistentDataPath + "/Documents";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            filePath = Application.persistentDataPath + "/Documents";
        }
        else
        {
            filePath = Application.dataPath + "/Documents";
        }
        
        if (!(Directory.Exists(filePath)))
        {
            Directory.CreateDirectory(filePath);
        }

        return filePath + "/" + fileName;


    }



    #region 3DES加密解密
    /// <summary>
    /// 3DES加密（对称加密）
    /// </summary>
    /// <param name="normalString">加密明文字符串</param>
    /// <returns>密文字符串</returns>
    public static string EnscriptionMD5(string normalString)
    {
        if (normalString == null)
        {
            return null;
        }

        if (normalString.Equals(String.Empty))
        {
            return String.Empty;
        }

        byte[] encoded;
        UTF8Encoding UTF8 = new UTF8Encoding();
        MD5CryptoServiceProvider cryptHandler = new MD5CryptoServiceProvider();
        // The key is the 16-byte MD5 hash of EncryptKey, which TripleDES accepts as a two-part
        // key.
        byte[] key = cryptHandler.ComputeHash(UTF8.GetBytes(EncryptKey));

        TripleDESCryptoServiceProvider cryptoProvider = new TripleDESCryptoServiceProvider();
        cryptoProvider.Key = key;
        // ECB with PKCS7 pads the input to 8-byte blocks, so a 5-byte string encrypts to 8 bytes
        // and then to 12 Base64 characters.
        cryptoProvider.Mode = CipherMode.ECB;
        cryptoProvider.Padding = PaddingMode.PKCS7;

        try
        {
            byte[] Buffer = UTF8.GetBytes(normalString);
            ICryptoTransform transform = cryptoProvider.CreateEncryptor();
            encoded = transform.TransformFinalBlock(Buffer, 0, Buffer.Length);
        }
        catch (Exception e)
        {
            // A failure returns a readable error string instead of ciphertext, so callers cannot
            // tell the two apart by type.
            return "Error : " + e.ToString() + " normalString : " + normalString;
        }
        finally
        {
            cryptoProvider.Clear();
            cryptHandler.Clear();
            cryptoProvider.Clear();
            cryptHandler.Clear();
        }

        return Convert.ToBase64String(encoded);
    }

    /// <summary>
    /// 3DES解密（对称解密）
    /// </summary>
    /// <param name="encryptedString">待解密的密文</param>
    /// <returns>明文</returns>
    public static string DescriptionMD5(string encryptedString)
    {
        if (encryptedString == null)
        {
            return null;
        }
        if (encryptedString.Equals(String.Empty))
        {
            return String.Empty;
        }

        byte[] decoded;
        UTF8Encoding UTF8 = new UTF8Encoding();
        MD5CryptoServiceProvider cryptHandler = new MD5CryptoServiceProvider();
        byte[] key = cryptHandler.ComputeHash(UTF8.GetBytes(EncryptKey));
        TripleDESCryptoServiceProvider cryptoProvider = new TripleDESCryptoServiceProvider();
        cryptoProvider.Key = key;
        cryptoProvider.Mode = CipherMode.ECB;
        cryptoProvider.Padding = PaddingMode.PKCS7;

        try
        {
            // Restores '+' characters that arrive as spaces, as happens when Base64 text passes
            // through URL form decoding.
            encryptedString = encryptedString.Replace(" ", "+");
            byte[] Buffer = System.Convert.FromBase64String(encryptedString);
            ICryptoTransform transform = cryptoProvider.CreateDecryptor();
            decoded = transform.TransformFinalBlock(Buffer, 0, Buffer.Length);
        }
        catch (Exception e)
        {
            // Unlike encryption, a decryption failure throws, with the input added to the message.
            throw new Exception(e.ToString() + " encryptedString : " + encryptedString);
        }
        finally
        {
            cryptoProvider.Clear();
            cryptHandler.Clear();
            cryptoProvider.Clear();
            cryptHandler.Clear();
        }

        return UTF8.GetString(decoded);
    }

    #endregion



    /// <summary>
    /// 替换Shader
    /// </summary>
    public static void ReplaceShader(ShaderType type)
    {
        // ShaderType.Normal sets a zero offset and a distance of 100; any other type sets offset
        // (-3,-4) and distance 150 for every shader that reads these globals.
        if (type == ShaderType.Normal)
        {
            Shader.SetGlobalVector("_QOffset", new Vector4(-0.0f, -0.0f, 0.0f, 0.0f));
            Shader.SetGlobalFloat("_Dist", 100.0f);
        }
        else
        {
            Shader.SetGlobalVector("_QOffset", new Vector4(-3.0f, -4.0f, 0.0f, 0.0f));
            Shader.SetGlobalFloat("_Dist", 150.0f);
        }
    }

    /// <summary>
    /// 锁定Shader
    /// </summary>
    public static void EnableShaderKeyword()
    {
        Shader.EnableKeyword("_Dist");
        Shader.EnableKeyword("_QOffset");
        // After the keywords are enabled, the Normal values are applied so the globals start from
        // a known state.
        CommonFuns.ReplaceShader(ShaderType.Normal);

    }

    public static BoxCollider GetBoxCollider(GameObject obj)
    {
        BoxCollider Boxcollider = obj.GetComponent<BoxCollider>();
        if (Boxcollider != null)
        {
            return Boxcollider;
        }
        return null;
    }


    public static float StringToFloat(string text, float defaultValue)
    {
        if (string.IsNullOrEmpty(text))
        {
            return defaultValue;
        }

        // The invariant culture makes "1.5" parse the same on every device locale; text that is
        // not a number throws.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    public static void CreateObject(string path, Transform parent, Vector3 pos)
    {
        GameObject prefab = Resources.Load(path) as GameObject;

        // InstantiateEffect returns null when the resource is not found, so the path must point to
        // a GameObject prefab.
        GameObject target = CommonFuns.InstantiateEffect(prefab, parent);
        target.transform.localPosition = pos;

        // Naming the clone after the resource drops the "(Clone)" suffix that Instantiate adds.
        target.name = Resources.Load(path).name;
    }

    public static GameObject FindColliderElement(GameObject collider)
    {
        if (collider.GetComponent<BaseElement>())
        {
            return collider;
        }
        else
        {
            Transform t = collider.transform;

            // Walks up until an ancestor has a BaseElement or the next parent is named
            // PFHandlesGroup. Example: collider C under B under PFHandlesGroup, with no
            // BaseElement anywhere: t becomes B, the loop stops, and B is returned.
            while (t.parent != null)
            {
                if (t.parent.name.Equals("PFHandlesGroup"))
                {
                    break;
                }

                t = t.parent;

                if (t.GetComponent<BaseElement>())
                {
                    break;
                }
            }

            return t.gameObject;
        }
    }

    public static void OnClickUIEvent(GameObject obj, UIEventListener.VoidDelegate voidEvent)
    {
        if (obj != null)
        {
            // Assigning onClick replaces any handler already set on this listener.
            UIEventListener.Get(obj).onClick = voidEvent;
        }
        else
        {
            Debug.LogError("GameObject is null!");
        }
    }

    /// <summary>
    /// 计算 DateTime1  DateTime2 相差的时间
    /// </summary>
    public static int CheckDateDistance(DateTime after, DateTime before)
    {
        if (after.CompareTo(before) == 0)
        {
            return 0;
        }
        TimeSpan ts1 = after - before;

        // The difference is floored to whole seconds, and one second is added when before's time
        // of day is later than after's. Example: before 23:59:59.5 and after 00:00:00.2 the next
        // day differ by 0.7 s, which floors to 0; 23:59:59 is later than 00:00:00, so the result
        // is 1.
        int seconds = (int)Math.Floor(ts1.TotalSeconds);

        DateTime afterTemp = new DateTime(2000, 1, 1, after.Hour, after.Minute, after.Second);
        DateTime beforeTemp = new DateTime(2000, 1, 1, before.Hour, before.Minute, before.Second);

        if (beforeTemp > afterTemp)
        {
            seconds++;
        }

        return seconds;
    }

    /// <summary>
    /// 当狂内存的时候调用程序进行垃圾回收
    /// </summary>
    public static void CallGCCollect()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public static void PlayTweenBounceInAnim(GameObject targetObject, float durationTime, Vector3 startPos, Vector3 endPos, gClass.VoidDelegate callBack)
    {
        // The start position is set first so the bounce always begins there, whatever position the
        // object had before.
        targetObject.transform.localPosition = startPos;

        TweenPosition tweenPos = TweenPosition.Begin(targetObject, durationTime, endPos);
        tweenPos.method = UITweener.Method.BounceIn;

        tweenPos.SetOnFinished(new EventDelegate(delegate()
        {
            // callBack must not be null, since it is invoked without a check when the tween
            // finishes.
            callBack();
        }));

    }

    public static string GetCurrencyPhysicalName(CurrencyType type)
    {
        if (type == CurrencyType.Gold)
        {
            return LanguageManager.Instance.XMLGetText("Currency_Gold");
        }
        else if (type == CurrencyType.Diamond)
        {
            return LanguageManager.Instance.XMLGetText("Currency_Diamond");
        }
        else if (type == CurrencyType.Fragment)
        {
            return LanguageManager.Instance.XMLGetText("Currency_Fragment");
        }
        else
        {
            // Any other currency type falls back to the gold text.
            return LanguageManager.Instance.XMLGetText("Currency_Gold");
        }
    }

    /// <summary>
    /// 设置按钮Label的SpaceX方法
    /// </summary>
    /// <param name="btnLabel"></param>
    public static void SetBtnLabelSpaceX(ref UILabel btnLabel)
    {
        btnLabel.fontSize = 36;

        // Labels of two characters or fewer get wide letter spacing, and longer labels get none,
        // at a fixed font size of 36.
        if (btnLabel.text.Length <= 2)
        {
            btnLabel.spacingX = 20;
        }
        else if (btnLabel.text.Length > 2)
        {
            btnLabel.spacingX = 0;
        }
    }


}
