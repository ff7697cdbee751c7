/*
 * Sends HTTP requests to the game server with Unity's WWW class and reports the outcome through
 * PelroLix event handlers. WebConnect shows the loading UI, hands the request to GetWebText and
 * reads the reply. GetWebText builds either a GET query string or a POST form, depending on
 * m_bURLType, and starts the WaitForDownload coroutine. That coroutine polls the request and moves
 * an optional progress slider. It reissues the request once on a timeout or an empty body before
 * reporting failure. One component is shared through Instance, which finds it in the scene or
 * creates it on first access.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NetworkUtil : MonoBehaviour
{
    #region Singleton Pattern
    private static NetworkUtil _instance = null;
    /// <summary>
    /// Chooses the request style in GetWebText: true sends a GET with the arguments in the query
    /// string, false posts a form to the path with ".php" appended.
    /// </summary>
    private bool m_bURLType = false;
    /// <summary>
    /// Reported as the file index by WaitForMultipleDownload.
    /// </summary>
    private int m_iCurrentIndex;
    /// <summary>
    /// Number of 0.1-second polls WaitForDownload allows before it treats a request as timed out;
    /// 17 polls give a wait of about 1.7 seconds plus frame time.
    /// </summary>
    private int m_iConnectLimit = 17;
    
    private NetworkUtil()
    {

    }

    public static NetworkUtil Instance
    {
        get
        {
            // Resolves lazily: first an existing NetworkUtil component in the loaded scenes, and
            // only if there is none, a new GameObject named NetworkUtil that carries one.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(NetworkUtil)) as NetworkUtil;

                if (_instance == null)
                {
                    _instance = new GameObject("NetworkUtil").AddComponent<NetworkUtil>();
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// 지역 싱글톤 객체의 참조를 제거한다.
    /// </summary>
    public static void ClearInstance()
    {
        _instance = null;
    }

    /// <summary>
    /// Dropping the cached reference on destroy makes the next Instance access search or create
    /// again, instead of returning the destroyed component.
    /// </summary>
    public void OnDestroy()
    {
        ClearInstance();
    }

    #endregion Singleton Pattern

    /// <summary>
    /// Builds the common arguments that GetWebText merges in before the caller's arguments; it
    /// returns an empty dictionary, so only the caller's arguments are sent.
    /// </summary>
    private Dictionary<string, string> SetGeneralInfo(string userID)
    {
        Dictionary<string, string> arg = new Dictionary<string, string>();
        return arg;
    }

    /// <summary>
    /// Opens or closes the UI registered under LoadingUI.UIName through UISystem.
    /// </summary>
    private void SetLoadingBox(bool state)
    {
        if (state)
        {
            UISystem.Instance.ShowUI(LoadingUI.UIName);
        }
        else
        {
            UISystem.Instance.CloseUI(LoadingUI.UIName);
        }
    }
    /// <summary>
    /// Requests url and calls eventHandler with a ResultEventArgs success flag and the text part of
    /// the reply; userID and slider are passed on to GetWebText.
    /// </summary>
    public void WebConnect(string url, Dictionary<string, string> dictionary = null, PelroLix.TWEventHandler<PelroLix.ResultEventArgs> eventHandler = null, bool showLoading = true, string userID = "", UISlider slider = null)
    {
        if (showLoading)
        {
            SetLoadingBox(true);
        }
        GetWebText(url, dictionary, delegate (PelroLix.WWWProgressEventArgs arg, System.Object obj)
        {
            
            // The loading UI is closed in both branches, whatever showLoading was.
            if (arg.IsDone)
            {
                SetLoadingBox(false);
                bool result = false;
                string resText = string.Empty;
                // The reply goes to CommonFuns.GetKVFromText with the separator ";". Element 0,
                // upper-cased and compared with "SUCCESS", gives result, and element 1 becomes
                // resText. With no UserObject, result stays false and resText stays empty.
                if (arg.UserObject != null)
                {
                    string[] resultText = CommonFuns.GetKVFromText(arg.UserObject.ToString(), ";");
                    result = resultText[0].ToUpper().Equals("SUCCESS");
                    resText = resultText[1];
                }
                if (eventHandler != null)
                    eventHandler(new PelroLix.ResultEventArgs(result), resText);

            }
            else
            {
                // When the args are not marked done, the caller gets a false result and null text.
                SetLoadingBox(false);
                if (eventHandler != null)
                    eventHandler(new PelroLix.ResultEventArgs(false), null);
            }
           
            
        }, userID, slider);
    }

    public void GetWebText(string url, Dictionary<string, string> arg, PelroLix.TWEventHandler<PelroLix.WWWProgressEventArgs> eventHandler, string userID, UISlider slider)
    {

        if (m_bURLType)
        {
            
            // The base address comes from the GAME_SERVER_URL environment variable when it is set,
            // with a built-in fallback, and url is appended to it as a path.
            url = (System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://app.game.example/zombiebrother") + url;
            // webArg stays empty here; it is only forwarded so WaitForDownload has a form to pass
            // to its retry request.
            WWWForm webArg = new WWWForm();
            Dictionary<string, string> totalArg = new Dictionary<string, string>();
            string sendArg = string.Empty;
            foreach (KeyValuePair<string, string> pair in SetGeneralInfo(userID))
            {
                totalArg.Add(pair.Key, pair.Value);
            }

            if (arg != null)
            {
                foreach (KeyValuePair<string, string> pair in arg)
                {
                    totalArg.Add(pair.Key, pair.Value);
                }
            }

            foreach (KeyValuePair<string, string> pair in totalArg)
            {
                sendArg += pair.Key + "=" + WWW.EscapeURL(pair.Value) + "&";
            }
            WWW www = new WWW(url + "?" + sendArg);
            
            Debug.Log(www.url);
            StartCoroutine(WaitForDownload(www, eventHandler, webArg, 0, slider));
        }


        else
        {

            // POST branch: the path gets ".php" appended and every argument becomes a form field,
            // general ones first; AddField does not reject repeated keys.
            url = (System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://app.game.example/zombiebrother") + url + ".php";
            WWWForm webArg = new WWWForm();
            foreach (KeyValuePair<string, string> pair in SetGeneralInfo(userID))
            {
                webArg.AddField(pair.Key, pair.Value);
            }

            if (arg != null)
            {
                foreach (KeyValuePair<string, string> pair in arg)
                {
                    webArg.AddField(pair.Key, pair.Value);
                }
            }
            WWW www = new WWW(url, webArg);

            StartCoroutine(WaitForDownload(www, eventHandler, webArg, 0, slider));
        }
    }

    /// <summary>
    /// Polls www every 0.1 seconds, and count is the number of retries already made. On a timeout
    /// or an empty body at count 0, a new WWW for the same URL and webArg starts with count 1 and
    /// this coroutine ends. At count 1 or more, eventHandler gets args with null text instead. A
    /// transport error is reported at once, with no retry.
    /// </summary>
    IEnumerator WaitForDownload(WWW www, PelroLix.TWEventHandler<PelroLix.WWWProgressEventArgs> eventHandler, WWWForm webArg, int count = 0, UISlider slider = null)
    {
        int n_iReconnectCount = 0;
        while (!www.isDone)
        {
            if (slider != null)
            {
                slider.value = www.progress;
            }
            yield return new WaitForSeconds(0.1f);
            // n_iReconnectCount counts polls, not reconnects; reaching m_iConnectLimit marks a
            // timeout.
            ++n_iReconnectCount;

            if (n_iReconnectCount >= m_iConnectLimit)
            {
                Debug.LogError("Connect Retry");
                if (count >= 1)
                {
                    eventHandler(new PelroLix.WWWProgressEventArgs(www, null), null);
                    yield break;
                }
                else
                {
                    WWW tempWwww = new WWW(www.url, webArg);
                    StartCoroutine(WaitForDownload(tempWwww, eventHandler, webArg,count + 1, slider));
                    yield break;
                }
            }
        }

        // The slider is set to full once the request finishes, including when it ended in an
        // error.
        if (slider != null)
        {
            slider.value = 1f;
        }

        if(!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("Server Connect Error : " + www.error + " // " + www.url);
            eventHandler(new PelroLix.WWWProgressEventArgs(www, null), null);
            yield break;
        }

        if (string.IsNullOrEmpty(www.text))
        {
            if (count >= 1)
            {
                eventHandler(new PelroLix.WWWProgressEventArgs(www, null), null);
                yield break;
            }
            WWW tempWwww = new WWW(www.url, webArg);
            StartCoroutine(WaitForDownload(tempWwww, eventHandler, webArg,count + 1, slider));
            yield break;
        }

        // On success the body is reported as the args' text; the second handler argument is null
        // on every path.
        string resultText = www.text;
        if (string.IsNullOrEmpty(resultText))
        {
            WWW tempWwww = new WWW(www.url, webArg);
            StartCoroutine(WaitForDownload(tempWwww, eventHandler, webArg,count + 1, slider));
            yield break;
        }
        eventHandler(new PelroLix.WWWProgressEventArgs(www, resultText), null);
        yield break;
    }

    /// <summary>
    /// Starts a new request for www's URL with webArg, with the retry count back at 0.
    /// </summary>
    void CheckRetryConnect(WWW www, PelroLix.TWEventHandler<PelroLix.WWWProgressEventArgs> eventHandler, WWWForm webArg)
    {

        WWW tempWwww = new WWW(www.url, webArg);
        StartCoroutine(WaitForDownload(tempWwww, eventHandler, webArg));
    }
    /// <summary>
    /// Downloads url with a plain GET, polling every frame, and waits 0.01 seconds after completion
    /// before it reports www, totalCount, m_iCurrentIndex and url.
    /// </summary>
    IEnumerator WaitForMultipleDownload(string url, int thisIndex, int totalCount, PelroLix.TWEventHandler<PelroLix.WWWMultiFileDownloadProgressEventArgs> eventHandler)
    {
        WWW www = new WWW(url);
        while (!www.isDone)
        {
            yield return new WaitForSeconds(0.001f);
            yield return null;
        }

        yield return new WaitForSeconds(0.01f);

        eventHandler(new PelroLix.WWWMultiFileDownloadProgressEventArgs(www, totalCount, m_iCurrentIndex, url), null);

    }
}
