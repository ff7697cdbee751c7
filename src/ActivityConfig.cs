/*
 * Reads activity definitions (name, description, start and end time, reward list) from a read-only
 * XML and keeps a per-player receive record for each one in ActivityLogin.xml under the persistent
 * data path. Init parses definitions into activityInfoDic, creates the record file from them if it
 * is missing, loads the records into receiveRecordDic while refreshing their start and deadline
 * flags against the current time, reconciles the records with the current definitions, and only
 * then runs the finish callback. Both dictionaries are keyed by activity name. Changes to records
 * are written through xmlPerDoc, which is reloaded from disk before each edit, so memory and file
 * stay in step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.IO;
using System.Xml;
using System;

//活動配置表
public class ActivityConfig : LoadAssetBundle {

    //活動資料
    public class ActivtiyInfo
    {
        public string name;        //活動名稱
        public string desc;        //活動描述
        public string startTime;   //活動開始時間
        public string deadline;    //活動結束時間
        /// <summary>
        /// Keyed by each reward's Type attribute, so one activity cannot list the same reward type
        /// twice.
        /// </summary>
        public Dictionary<string, RewardInfo> rewardItem = new Dictionary<string, RewardInfo>();
    }

    //領取記錄
    public class ReceiveRecord
    {
        /// <summary>
        /// Written to the file as "false" on creation and as "True"/"False" by UpdateReceiveRecord;
        /// bool.Parse accepts both forms.
        /// </summary>
        public bool isReceived;     //領取狀態，判斷是否領取，已領取則為true
        /// <summary>
        /// Flags are set to true once the time is reached and never set back to false by this
        /// class.
        /// </summary>
        public bool isStartTime;    //判斷新增活動信息是否達到活動起始時間
        public bool isDeadline;     //判斷新增活動信息是否達到活動結束時間

        public string name;         //名稱
        public string desc;         //描述
        public string startTime;    //開始時間
        public string deadline;     //結束時間
        public string updateTime;   //領取時間

    }

    /// <summary>
    /// Shared save document; every writer reloads it from disk before editing and saves right
    /// after.
    /// </summary>
    private XmlDocument xmlPerDoc;
    private TextAsset textAsset;
    /// <summary>
    /// Definitions keyed by activity name; a duplicate Name in the XML makes Add throw during Init.
    /// </summary>
    private Dictionary<string, ActivtiyInfo> activityInfoDic = new Dictionary<string, ActivtiyInfo>();
    /// <summary>
    /// Records keyed by activity name, filled from the file and kept in step with it by
    /// UpdateReceiveRecord and UpdateActivityRecord.
    /// </summary>
    private Dictionary<string,ReceiveRecord> receiveRecordDic = new Dictionary<string, ReceiveRecord>();

    public ActivityConfig(LoadAssetBundle.InitFinishBack back)
    {
        initFinishBack = back;
        // Init runs as the load callback; initFinishBack is stored first so Init can call it at
        // the end.
        StartLoad(false, "ActivityConfig", Init);
    }

    private static string xmlPerName = "/ActivityLogin.xml";

    //初始化
    private void Init()
    {
        XmlDocument xmlDoc = new XmlDocument();
        if (assetConfig != null)
        {
            Debug.Log("加載AssetBundle: \"ActivityConfig\" 成功!");
            textAsset = assetConfig;
        }
        else
        {
            textAsset = Resources.Load("Xml/ActivityConfig") as TextAsset;
        }
        xmlDoc.LoadXml(textAsset.text);
        // Each child of the Data root is one activity element, and each of its children is one
        // reward.
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("Data").ChildNodes;

        foreach (XmlNode node in nodeList)
        {
            ActivtiyInfo info = new ActivtiyInfo();
            XmlElement ele = (XmlElement)node;

            info.name = ele.GetAttribute("Name");
            info.desc = ele.GetAttribute("Desc");
            info.startTime = ele.GetAttribute("StartTime");
            info.deadline = ele.GetAttribute("Deadline");

            XmlNodeList childNodes = node.ChildNodes;
            foreach (XmlElement childNode in childNodes)
            {
                RewardInfo rewardInfo = new RewardInfo();
                rewardInfo.type = childNode.GetAttribute("Type").ToString();
                // Num must be an integer string or int.Parse throws.
                rewardInfo.num = int.Parse(childNode.GetAttribute("Num"));

                info.rewardItem.Add(rewardInfo.type, rewardInfo);
            }
            activityInfoDic.Add(info.name, info);
        }

        // Definitions are parsed before this check because CreatePersistentXml seeds one record
        // per entry in activityInfoDic.
        if (!File.Exists(CommonFuns.GetPersistentDataPath(xmlPerName)))     //存档文件不存在
        {
            CreatePersistentXml();
        }
        LoadPersistentXmlData();

        // Run after loading so receiveRecordDic can be compared with activityInfoDic.
        UpdateActivityRecord();

        // Called only after definitions and records are both loaded and reconciled.
        if (initFinishBack != null)
        {
            initFinishBack();
        }
    }

    /// <summary>
    /// Returns the live dictionary, so callers see and can alter the loaded definitions.
    /// </summary>
    public Dictionary<string, ActivtiyInfo> GetActivityDic
    {
        get { return activityInfoDic; }
    }

    public ActivtiyInfo GetActivityInfo(string activityName)
    {
        if (!activityInfoDic.ContainsKey(activityName))
        {
            Debug.Log("對不起，沒有此活動！");
            return null;
        }
        return activityInfoDic[activityName];
    }

    /// <summary>
    /// Grants the activity's rewards through RewardTools; it does not mark the record as received,
    /// which is left to UpdateReceiveRecord.
    /// </summary>
    public void AddActivityInfo(string activityName)
    {
        if (!activityInfoDic.ContainsKey(activityName))
        {
            Debug.Log("對不起，沒有此活動！");
            return;
        }
        RewardTools.AddRewardInfo(activityInfoDic[activityName].rewardItem);
    }

    //生成本地配置存档
    private void CreatePersistentXml()
    {
        XmlDocument xmlDoc = new XmlDocument();
        //创建xml类型列表
        XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
        xmlDoc.AppendChild(dec);//向XML文件添加新创建的节点 
        XmlElement root = xmlDoc.CreateElement("Activity");
        xmlDoc.AppendChild(root);
        xmlDoc.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
        // The file holds only the root here; InitItemData reloads it and adds the ReceiveRecord
        // list.
        InitItemData();
    }
    //初始化領取記錄数据
    private void InitItemData()
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(CommonFuns.GetPersistentDataPath(xmlPerName));
        XmlNode root = xmlDoc.SelectSingleNode("Activity");
        // One ReceiveRecord element holds every Item, and LoadPersistentXmlData reads from this
        // path.
        XmlElement element1 = xmlDoc.CreateElement("ReceiveRecord");
        foreach (string member in activityInfoDic.Keys)
        {
            XmlElement ele = xmlDoc.CreateElement("Item");
            ele.SetAttribute("Name", activityInfoDic[member].name);
            ele.SetAttribute("ReceivedState", "false");
            // Start and deadline flags are set from the time at creation; an empty start counts as
            // reached and an empty deadline as not reached.
            if (isArriveTime(activityInfoDic[member].startTime, true))
            {
                ele.SetAttribute("StartTimeState", "true");
            }
            else
            {
                ele.SetAttribute("StartTimeState", "false");
            }
            if (isArriveTime(activityInfoDic[member].deadline, false))
            {
                ele.SetAttribute("DeadlineState", "true");
            }
            else
            {
                ele.SetAttribute("DeadlineState", "false");
            }          
            ele.SetAttribute("StartTime", activityInfoDic[member].startTime);
            ele.SetAttribute("Deadline", activityInfoDic[member].deadline);
            ele.SetAttribute("Desc", activityInfoDic[member].desc);
            ele.SetAttribute("UpdateTime", DateTime.Now.ToString());
            element1.AppendChild(ele);
        }
        root.AppendChild(element1);
        xmlDoc.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
    }

    //讀取本地配置數據
    private void LoadPersistentXmlData()
    {
        // Cleared so a repeat load does not hit duplicate keys on Add.
        if (receiveRecordDic.Count != 0)
        {
            receiveRecordDic.Clear();
        }
        xmlPerDoc = new XmlDocument();
        xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlPerName));
        XmlNodeList nodeList = xmlPerDoc.SelectSingleNode("Activity/ReceiveRecord").ChildNodes;

        foreach (XmlElement ele in nodeList)
        {
            ReceiveRecord receive = new ReceiveRecord();
            receive.name = ele.GetAttribute("Name");
            receive.isReceived = bool.Parse(ele.GetAttribute("ReceivedState"));
            receive.isStartTime = bool.Parse(ele.GetAttribute("StartTimeState"));
            receive.isDeadline = bool.Parse(ele.GetAttribute("DeadlineState"));
            receive.startTime = ele.GetAttribute("StartTime");
            receive.deadline = ele.GetAttribute("Deadline");
            receive.desc = ele.GetAttribute("Desc");
            receive.updateTime = ele.GetAttribute("UpdateTime");
            
            //儲存的到達起始時間為false或結束時間為false的活動進行時間判斷，如果當時到達則更改本地配置
            bool isUpdate = false;
            // Flags only move from false to true: a record stored as not started becomes started
            // once its start time has passed.
            if (isArriveTime(receive.startTime, true) && !receive.isStartTime)
            {
                receive.isStartTime = true;
                isUpdate = true;               
            }
            if (isArriveTime(receive.deadline, false) && !receive.isDeadline)
            {
                receive.isDeadline = true;
                isUpdate = true;
            }
            if (isUpdate)
            {
                // The changed flags are written to the file here; the record is not yet in
                // receiveRecordDic, so only the file copy is updated by this call.
                UpdateReceiveRecord(receive.name, receive);
            }
            receiveRecordDic.Add(receive.name, receive);
        }
    }

    //更新活动记录
    private void UpdateActivityRecord()
    {
        // Reconciles records with definitions: a record is added for each new activity, and stale
        // records are dropped.
        int receivecount = activityInfoDic.Count;
        // Synced unless the counts match and every activity already has a record.
        if (receivecount.Equals(receiveRecordDic.Count) && activityInfoDic.Keys.All(receiveRecordDic.ContainsKey))
        {
            return;
        }
        // Example: with three activities defined and two records, the check above fails and one
        // record is added below.
        Debug.Log("///<ActivityConfig> Config Count: " + activityInfoDic.Count + " ;Reward Record Count: " + receiveRecordDic.Count);
        xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlPerName));
        // New Items are appended to the ReceiveRecord element of the freshly reloaded document.
        XmlElement element = (XmlElement)xmlPerDoc.SelectSingleNode("Activity/ReceiveRecord");
        if (!activityInfoDic.Keys.All(receiveRecordDic.ContainsKey))
        {
            foreach (string keys in activityInfoDic.Keys)
            {
                if (!receiveRecordDic.ContainsKey(keys))
                {
                    Debug.Log("///<UpdateActivityRecord> 新增活動為： " + keys);
                    XmlElement ele = xmlPerDoc.CreateElement("Item");
                    ele.SetAttribute("Name", activityInfoDic[keys].name);
                    ele.SetAttribute("ReceivedState", "false");
                    if (isArriveTime(activityInfoDic[keys].startTime, true))
                    {
                        ele.SetAttribute("StartTimeState", "true");
                    }
                    else
                    {
                        ele.SetAttribute("StartTimeState", "false");
                    }
                    if (isArriveTime(activityInfoDic[keys].deadline, false))
                    {
                        ele.SetAttribute("DeadlineState", "true");
                    }
                    else
                    {
                        ele.SetAttribute("DeadlineState", "false");
                    }
                    ele.SetAttribute("StartTime", activityInfoDic[keys].startTime);
                    ele.SetAttribute("Deadline", activityInfoDic[keys].deadline);
                    ele.SetAttribute("Desc", activityInfoDic[keys].desc);
                    ele.SetAttribute("UpdateTime", DateTime.Now.ToString());
                    element.AppendChild(ele);

                    ReceiveRecord receive = new ReceiveRecord();
                    receive.name = activityInfoDic[keys].name;
                    receive.isReceived = false;
                    receive.isStartTime = false;
                    receive.isDeadline = false;
                    receive.startTime = activityInfoDic[keys].startTime;
                    receive.deadline = activityInfoDic[keys].deadline;
                    receive.desc = activityInfoDic[keys].desc;
                    receive.updateTime = DateTime.Now.ToString();

                    // The new record starts with both flags false, and these checks then set them
                    // from the current time, matching the flags written to the file above.
                    if (isArriveTime(receive.startTime, true) && !receive.isStartTime)
                    {
                        receive.isStartTime = true;
                    }
                    if (isArriveTime(receive.deadline, false) && !receive.isDeadline)
                    {
                        receive.isDeadline = true;
                    }
                    receiveRecordDic.Add(receive.name, receive);
                }
            }
        }
        // After adding, more records than definitions means some records name activities no longer
        // defined.
        if (receiveRecordDic.Count > activityInfoDic.Count)
        {
            foreach (XmlElement ele in element.ChildNodes)
            {
                string activityName = ele.GetAttribute("Name");
                if (receiveRecordDic.ContainsKey(activityName)&&!activityInfoDic.ContainsKey(activityName))
                {
                    receiveRecordDic.Remove(activityName);
                    element.RemoveChild(ele);
                    // The loop stops after the first removal, so each call drops at most one stale
                    // record; stopping also avoids iterating a list that was just changed.
                    break;
                }
            }
        }
        xmlPerDoc.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
    }

    /// <summary>
    ///  判斷是否到達時間
    /// </summary>
    /// <param name="strTime">時間字符串</param>
    /// <param name="isStartTime">是否是起始時間</param>
    /// <returns></returns>
    private bool isArriveTime(string strTime, bool isStartTime)
    {
        //當時間字符串為空時，起始時間當做是起作用，而結束時間則失效
        if (strTime == string.Empty)
        {
            if (isStartTime)
            {
                return true;
            }                   
            else
            {
                return false;
            }          
        }
        //判斷到達起始時間或結束時間
        DateTime tempTime = System.Convert.ToDateTime(strTime); //指定時間
        TimeSpan ts1 = new TimeSpan(DateTime.Now.Ticks);
        TimeSpan ts2 = new TimeSpan(tempTime.Ticks);
        // Strictly later: if now equals the target time to the tick, the time counts as not yet
        // reached.
        if (ts1 > ts2)
        {
            return true;
        }
        return false;
    }

    //更新領取記錄
    public void UpdateReceiveRecord(string name,ReceiveRecord receive)
    {
        xmlPerDoc.Load(CommonFuns.GetPersistentDataPath(xmlPerName));
        XmlNodeList nodeList = xmlPerDoc.SelectSingleNode("Activity/ReceiveRecord").ChildNodes;
        foreach (XmlElement ele in nodeList)
        {
            string eleName = ele.GetAttribute("Name");
            if (eleName == name)
            {
                ele.SetAttribute("ReceivedState", receive.isReceived.ToString());
                ele.SetAttribute("StartTimeState", receive.isStartTime.ToString());
                ele.SetAttribute("DeadlineState", receive.isDeadline.ToString());
                ele.SetAttribute("UpdateTime", DateTime.Now.ToString());

                // The in-memory copy is updated only when the record is already in
                // receiveRecordDic.
                if (receiveRecordDic.ContainsKey(receive.name))
                {
                    receiveRecordDic[name].isReceived = receive.isReceived;
                    receiveRecordDic[name].isStartTime = receive.isStartTime;
                    receiveRecordDic[name].isDeadline = receive.isDeadline;
                    receiveRecordDic[name].updateTime = DateTime.Now.ToString();
                }            
            }
        }
        xmlPerDoc.Save(CommonFuns.GetPersistentDataPath(xmlPerName));
    }
    //獲取領取項
    public ReceiveRecord GetReceiveRecord(string name)
    {
        if (!receiveRecordDic.ContainsKey(name))
        {
            Debug.Log("未包含此項");
            return null;
        }
        return receiveRecordDic[name];
    }

    //是否有未領取的活動
    public bool GetActivityStatus
    {
        // True if any record is still unreceived, whatever its start or deadline flags; false when
        // there are no records.
        get 
        {
            foreach (string name in receiveRecordDic.Keys)
            {
                if (receiveRecordDic[name].isReceived == false)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
