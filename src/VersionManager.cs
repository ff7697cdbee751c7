/*
 * Runs a resource update as a state machine driven by a scheduler tick. It downloads and parses
 * the server's AssetsList.xml and checks its version, then lists the local asset bundle files.
 * Files that are missing or whose MD5 differs are downloaded, and local files absent from the
 * server list are deleted. Init registers OnUpdate with the scheduler and StartUpdate arms the
 * first state; each tick runs at most one step, and each step queues the next through
 * SetUpdateFileState. Progress and outcome go out through the public UpdateFileSchedule callbacks,
 * each invoked only when set, and afterwards GetFilePath maps a listed asset name to its local
 * path.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

public class VersionManager
{
    /// <summary>
    /// Set whenever a state is queued; OnUpdate runs a step only while it is true, so a tick with
    /// it false does nothing.
    /// </summary>
    private bool isChangeUpdateStatus;
    private UpdateFileState state;

    /// <summary>
    /// UpdateCheckVersion gets true when the list download starts and UpdateCheckVerisonFail gets
    /// false if it fails. UpdateVersion gets true when the server version is not 1. UpdateRes gets
    /// 0f before downloads, UpdateResProgress the fraction done, and UpdateResDone true at the end.
    /// </summary>
    public UpdateFileSchedule UpdateCheckVersion;
    public UpdateFileSchedule UpdateCheckVerisonFail;
    public UpdateFileSchedule UpdateVersion;
    public UpdateFileSchedule UpdateRes;
    public UpdateFileSchedule UpdateResProgress;
    public UpdateFileSchedule UpdateResDone;

    /// <summary>
    /// Read from the list's root element; it stays 0 if the list cannot be loaded, which
    /// CheckVersion treats like any other version but 1.
    /// </summary>
    private int serverVer;

    public DownloadHelper downloadHelper = new DownloadHelper();

    /// <summary>
    /// Entries parsed from the server list, in document order.
    /// </summary>
    private List<UpdateFileData> serverFileList = new List<UpdateFileData>();
    /// <summary>
    /// Files queued for download by UpdateResource.
    /// </summary>
    private List<FilePathData> updateResPathList = new List<FilePathData>();
    /// <summary>
    /// Maps each server file name to its paths; for a repeated name only the first entry is kept.
    /// </summary>
    private Dictionary<string, FilePathData> fileList = new Dictionary<string, FilePathData>();
    /// <summary>
    /// Every file found locally, with forward slashes; entries the server list also names are
    /// removed, and whatever remains is deleted.
    /// </summary>
    private List<string> localFileList = new List<string>();

    private static VersionManager _instance = null;

    public static VersionManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new VersionManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Must run before StartUpdate, since only the registered OnUpdate advances the states.
    /// </summary>
    public void Init()
    {
        serverFileList.Clear();
        fileList.Clear();
        Assets.Script.Common.Scheduler.Instance.AddUpdator(new Assets.Script.Common.Scheduler.OnScheduler(OnUpdate));
    }

    public void StartUpdate()
    {
        isChangeUpdateStatus = true;
        state = UpdateFileState.GetSourceList;
    }

    private void OnUpdate()
    {
        if (isChangeUpdateStatus)
        {
            DoUpdateFile();
        }
    }

    /// <summary>
    /// Clears the flag before dispatch, so each step runs once; a step that queues another state
    /// re-arms it for the next tick, and a step that queues none leaves the machine idle.
    /// </summary>
    private void DoUpdateFile()
    {
        isChangeUpdateStatus = false;
        switch (state)
        {
            case UpdateFileState.GetSourceList:
                GetSourceList();
                break;
            case UpdateFileState.CheckVersion:
                CheckVersion();
                break;
            case UpdateFileState.GetLocalList:
                GetLocalList();
                break;
            case UpdateFileState.UpdateResource:
                // The coroutine spreads downloads over many frames; the flag stays false
                // meanwhile, so ticks do nothing until it queues DeleteFile.
                Boot.Instance.StartCoroutine(UpdateResource());
                break;
            case UpdateFileState.DeleteFile:
                DeleteNeedlessFile();
                break;
            case UpdateFileState.Done:
                UpdateDone();
                break;
        }
    }

    private void SetUpdateFileState(UpdateFileState state)
    {
        this.state = state;
        isChangeUpdateStatus = true;
    }

    private void GetSourceList()
    {
        if (UpdateCheckVersion != null)
        {
            UpdateCheckVersion(true);
        }

        string url, path;
        GetResUrlAndPath(out url, out path);
        url += "AssetsList.xml";
        path += "AssetsList.xml";

        // On failure no next state is queued, so the machine stops until StartUpdate is called
        // again.
        if (downloadHelper.LoadFile(url, path))
        {
            LoadAssetList(path);
            SetUpdateFileState(UpdateFileState.CheckVersion);
        }
        else if (UpdateCheckVerisonFail != null)
        {
            UpdateCheckVerisonFail(false);
        }
    }

    private void CheckVersion()
    {
        // Any version other than 1, including the 0 left by an unreadable list, skips every file
        // step and goes straight to Done.
        if (serverVer != 1)
        {
            if (UpdateVersion != null)
            {
                UpdateVersion(true);
            }
            SetUpdateFileState(UpdateFileState.Done);
        }
        else
        {
            SetUpdateFileState(UpdateFileState.GetLocalList);
        }
    }

    private void GetLocalList()
    {
        // Builds the same local root as GetResUrlAndPath.
        string path = Application.persistentDataPath + "/SXParkour/Assetbundles/";
        Debug.Log(path);
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                path += "Iphone/";
                break;
            case RuntimePlatform.Android:
                path += "Android/";
                break;
            default:
                path += "Editor/";
                break;
        }
        GetLoadFile(path);
        SetUpdateFileState(UpdateFileState.UpdateResource);
    }

    private IEnumerator UpdateResource()
    {
        string url;
        string path;
        GetResUrlAndPath(out url, out path);

        for (int i = 0; i < serverFileList.Count; i++)
        {
            FilePathData data = default(FilePathData);
            data.localPath = path + serverFileList[i].filePath;
            data.urlPath = url + serverFileList[i].filePath;

            // An entry whose path resolves outside the local root, such as one with ../ segments,
            // is skipped before it can be queued for download.
            if (!IsInsideFolder(path, data.localPath))
            {
                Debug.LogWarning(string.Format("资源文件路径无效：[{0}]", serverFileList[i].filePath));
                continue;
            }

            if (!File.Exists(data.localPath))
            {
                updateResPathList.Add(data);
            }
            else
            {
                // A file that exists but whose MD5 differs from the list is deleted first and then
                // queued like a missing one.
                string md5 = string.Empty;
                CommonFuns.GetFileMD5(data.localPath, out md5);
                if (md5 != serverFileList[i].fileMd5)
                {
                    Debug.Log(string.Format("资源文件MD5不匹配：[本地{0}][服务器{1}]", md5, serverFileList[i].fileMd5));
                    DeleteFile(data.localPath);
                    updateResPathList.Add(data);
                }
            }

            // Removal needs an exact string match with the slash-normalized path GetLoadFile
            // recorded; any file removed here is spared by DeleteNeedlessFile.
            localFileList.Remove(data.localPath);

            if (!fileList.ContainsKey(serverFileList[i].fileName))
            {
                fileList.Add(serverFileList[i].fileName, data);
            }
        }

        // Keeps the downloaded list file itself from being deleted as needless.
        localFileList.Remove(path + "AssetsList.xml");

        if (updateResPathList.Count > 0 && UpdateRes != null)
        {
            UpdateRes(0f);
        }

        // Downloads run one at a time with a one second pause after each; with 4 files the
        // progress callback gets 0.25, 0.5, 0.75 and 1.
        int count = updateResPathList.Count;
        for (int j = 0; j < count; j++)
        {
            downloadHelper.LoadFile(updateResPathList[j].urlPath, updateResPathList[j].localPath);
            yield return new WaitForSeconds(1f);
            if (UpdateResProgress != null)
            {
                UpdateResProgress((float)(j + 1) / (float)count);
            }
        }

        SetUpdateFileState(UpdateFileState.DeleteFile);
    }

    private void DeleteNeedlessFile()
    {
        for (int i = 0; i < localFileList.Count; i++)
        {
            DeleteFile(localFileList[i]);
        }
        SetUpdateFileState(UpdateFileState.Done);
    }

    private void UpdateDone()
    {
        if (UpdateResDone != null)
        {
            UpdateResDone(true);
        }
        // A new delegate for the same method on this instance compares equal to the one passed in
        // Init.
        Assets.Script.Common.Scheduler.Instance.RemoveUpdator(new Assets.Script.Common.Scheduler.OnScheduler(OnUpdate));
    }

    /// <summary>
    /// Walks the folder recursively; a missing folder, as on a first install, leaves localFileList
    /// empty, so nothing is deleted.
    /// </summary>
    private void GetLoadFile(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        if (!Directory.Exists(path))
        {
            return;
        }

        string[] files = Directory.GetFiles(path);
        foreach (string file in files)
        {
            // Backslashes become forward slashes so these paths compare equal to the ones built in
            // UpdateResource.
            localFileList.Add(file.Replace("\\", "/"));
        }

        string[] directories = Directory.GetDirectories(path);
        foreach (string directory in directories)
        {
            GetLoadFile(directory);
        }
    }

    private void LoadAssetList(string path)
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, external DTDs or entities referenced by the downloaded XML are not
        // fetched.
        doc.XmlResolver = null;
        try
        {
            // On a load failure the error is logged and the method returns, leaving serverVer at 0
            // and serverFileList empty.
            doc.Load(path);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
            return;
        }

        serverVer = int.Parse(doc.DocumentElement.GetAttribute("Version"));
        // On a mismatch the file entries are not read, so serverFileList stays empty.
        if (serverVer != 1)
        {
            Debug.Log("当前游戏版本不匹配");
            return;
        }

        // Reads each child of the root Data element; a missing Name, Path or MD5 attribute yields
        // an empty string.
        XmlNodeList nodes = doc.SelectSingleNode("Data").ChildNodes;
        UpdateFileData data;
        data.fileName = string.Empty;
        data.filePath = string.Empty;
        data.fileMd5 = string.Empty;
        // data is a struct, so each Add stores a copy and reusing the variable leaves earlier
        // entries unchanged.
        foreach (XmlElement element in nodes)
        {
            data.fileName = element.GetAttribute("Name");
            data.filePath = element.GetAttribute("Path");
            data.fileMd5 = element.GetAttribute("MD5");
            Debug.Log(string.Format("更新文件检测：[{0}][{1}][{2}]", data.fileName, data.filePath, data.fileMd5));
            serverFileList.Add(data);
        }
    }

    private void GetResUrlAndPath(out string url, out string path)
    {
        // The server root comes from the UPDATE_SERVER_URL environment variable when it is set,
        // otherwise from a fixed host. URL and local path then get the same platform folder:
        // Iphone/ on iPhone, Android/ on Android, and Editor/ on every other platform.
        url = (System.Environment.GetEnvironmentVariable("UPDATE_SERVER_URL") ?? "http://203.0.113.11") + "/SXParkour/Assetbundles/";
        path = Application.persistentDataPath + "/SXParkour/Assetbundles/";
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                url = url + "Iphone/";
                path = path + "Iphone/";
                break;
            case RuntimePlatform.Android:
                url = url + "Android/";
                path = path + "Android/";
                break;
            default:
                url = url + "Editor/";
                path = path + "Editor/";
                break;
        }
    }

    private static bool IsInsideFolder(string folder, string filePath)
    {
        try
        {
            // The root gets exactly one trailing separator, so a sibling folder whose name merely
            // starts with the root's name fails the prefix test. The length test rejects the root
            // itself, as for an entry with an empty Path, and a path GetFullPath cannot resolve
            // counts as outside.
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(filePath);
            return full.StartsWith(root, System.StringComparison.Ordinal) && full.Length > root.Length;
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    private void DeleteFile(string filePath)
    {
        if (!File.Exists(filePath))
        {
            return;
        }
        File.Delete(filePath);
    }

    /// <summary>
    /// Returns the local path recorded by UpdateResource, or null for a name not in the server
    /// list, since the default struct's localPath is null.
    /// </summary>
    public string GetFilePath(string fileName)
    {
        FilePathData data = new FilePathData();
        if (fileList.ContainsKey(fileName))
        {
            fileList.TryGetValue(fileName, out data);
        }
        return data.localPath;
    }

    public struct FilePathData
    {
        public string urlPath;
        public string localPath;
    }

    public struct UpdateFileData
    {
        public string filePath;
        public string fileName;
        public string fileMd5;
    }

    /// <summary>
    /// The argument is a bool or a float depending on the event.
    /// </summary>
    public delegate void UpdateFileSchedule(object obj);

    /// <summary>
    /// The numeric values are not the run order, which goes GetSourceList, CheckVersion,
    /// GetLocalList, UpdateResource, DeleteFile, Done; None is never queued.
    /// </summary>
    public enum UpdateFileState : byte
    {
        None = 0,
        GetSourceList = 1,
        GetLocalList = 2,
        CheckVersion = 3,
        UpdateResource = 4,
        DeleteFile = 5,
        Done = 6,
    }
}
