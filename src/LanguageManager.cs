/*
 * Serves localized text from a keyed table through a component singleton that survives scene
 * loads. Init reads the XML resource "Xml/Language" into a dictionary from message id to
 * per-language entries, then turns lanType into a language index. XMLGetText finds an entry by id
 * and then the value whose element name matches the language tag. Awake must run before Instance
 * is usable, and XMLLoad must run before any lookup. After lanType changes, SetLanguage must be
 * called again.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class LanguageManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it stays null until a LanguageManager wakes; the latest one to wake
    /// replaces any earlier one.
    /// </summary>
    public static LanguageManager Instance = null;

    /// <summary>
    /// Index 0 to 4 in LanguageType order; it stays 0 (CHIJ) until SetLanguage runs.
    /// </summary>
    int m_nLanguageType = 0;
    TextAsset m_tAsset;

    public Dictionary<string, List<ListString>> m_dicLanguageList = new Dictionary<string, List<ListString>>();

    public enum LanguageType
    {
        CHIJ,
        CHIF,
        ENG,
        JAP,
        KOR,
    }

    public LanguageType lanType;
 
	void Awake () {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
    }

    public void Init()
    {
        XMLLoad();
        SetLanguage();
    }

    public List<Font> fontList = new List<Font>();

    public void SetLanguage()
    {
        switch (lanType)
        {
            case LanguageType.CHIJ:
                m_nLanguageType = 0;
                break;
            case LanguageType.CHIF:
                m_nLanguageType = 1;
                break;
            case LanguageType.ENG:
                m_nLanguageType = 2;
                break;
            case LanguageType.JAP:
                m_nLanguageType = 3;
                break;
            case LanguageType.KOR:
                m_nLanguageType = 4;
                break;
        }
    }

    /// <summary>
    /// The returned tag must equal the XML element name used for that language; an index outside 0
    /// to 4 gives "Null".
    /// </summary>
    public string GetLanguage()
    {
        switch (m_nLanguageType)
        {
            case 0:
                return "CHIJ";
            case 1:
                return "CHIF";
            case 2:
                return "ENG";
            case 3:
                return "JAP";
            case 4:
                return "KOR";
            default:
                return "Null";
        }
    }

    /// <summary>
    /// "KineticButton" gives "NotData" for every index 0 to 4 and an empty string for any other
    /// index; every other key gives "Null".
    /// </summary>
    public string NotHaveXMLLoad(string str)
    {
        string sRetString = string.Empty;

        switch (str)
        {
            case ("KineticButton"):
                switch (m_nLanguageType)
                {
                    case 0:
                        sRetString = "NotData";
                        break;
                    case 1:
                        sRetString = "NotData";
                        break;
					case 2://English
						sRetString = "NotData";
						break;
					case 3:
                        sRetString = "NotData";
                        break;
			        case 4:
				        sRetString = "NotData";
						break;
                }
                break;
            default:
                sRetString = "Null";
                break;
        }

        return sRetString;
    }

    /// <summary>
    /// Each child of the root is one entry. The text of its first child becomes the dictionary key
    /// and is not stored as a translation; each later child is stored as element name → text. For
    /// example, &lt;Item&gt;&lt;Id&gt;101&lt;/Id&gt;&lt;ENG&gt;Start&lt;/ENG&gt;&lt;/Item&gt;
    /// stores key "101" with [ENG → Start]. An entry with no children is stored under its own
    /// element name with an empty list. A repeated key replaces the earlier list.
    /// </summary>
    public void XMLLoad()
    {
        m_tAsset = Resources.Load("Xml/Language") as TextAsset;
        XmlDocument mDoc = new XmlDocument();

        XmlReader reader = XmlReader.Create(new System.IO.StringReader(m_tAsset.text));

        mDoc.Load(reader);

        if (mDoc != null)
        {
            int nCnt = 0;
            XmlElement root = mDoc.DocumentElement;
            foreach (XmlNode pNode in root.ChildNodes)
            {
                nCnt = 0;
                string strKey = pNode.Name;
                List<ListString> dict = new List<ListString>();
                foreach (XmlNode pInfo in pNode.ChildNodes)
                {
                    ListString ls = new ListString();
                    if (nCnt == 0)
                    {
                        strKey = pInfo.InnerText;
                    }
                    ls.m_strKey = pInfo.LocalName;
                    ls.m_strValue = pInfo.InnerText;

                    if (nCnt != 0)
                        dict.Add(ls);

                    nCnt++;
                }

                if (m_dicLanguageList.ContainsKey(strKey))
                {
                    m_dicLanguageList[strKey] = dict;
                }
                else
                {
                    m_dicLanguageList.Add(strKey, dict);
                }
            }
        }


    }

    /// <summary>
    /// Returns "Code Not Found" when the id is missing, which is also logged, or when the entry has
    /// no value for the current language. Literal \r\n sequences in the text become real line
    /// breaks.
    /// </summary>
    public string XMLGetText(string strMessageNo)
    {
        string strRetString = string.Empty;
        string strLanguage = GetLanguage();
        if (strLanguage != "Null")
        {
            if (m_dicLanguageList.ContainsKey(strMessageNo))
            {
                List<ListString> lsDic = m_dicLanguageList[strMessageNo];

                System.Predicate<ListString> match = delegate(ListString i)
                {
                    return i.m_strKey == strLanguage;
                };
                strRetString = lsDic.Exists(match) ? lsDic.Find(match).m_strValue : "Code Not Found";

                strRetString = strRetString.Replace("\\r\\n", "\r\n");
            }
            else
            {
                Debug.LogError("strMessageNo ::: " + strMessageNo);
                strRetString = "Code Not Found";
            }
        }
        else
        {
            strRetString = "Language Null";
        }

        return strRetString;
    }

    /// <summary>
    /// Same lookup, but uses the given language instead of the current index.
    /// </summary>
    public string XMLGetText(string strMessageNo, LanguageType type)
    {
        string strRetString = string.Empty;
        string strLanguage = string.Empty;

        switch (type)
        {
            case LanguageType.CHIJ:
                strLanguage = "CHIJ";
                break;
            case LanguageType.CHIF:
                strLanguage = "CHIF";
                break;
            case LanguageType.ENG:
                strLanguage = "ENG";
                break;
            case LanguageType.JAP:
                strLanguage = "JAP";
                break;
            case LanguageType.KOR:
                strLanguage = "KOR";
                break;
        }

        if (strLanguage != "Null")
        {
            if (m_dicLanguageList.ContainsKey(strMessageNo))
            {
                List<ListString> lsDic = m_dicLanguageList[strMessageNo];

                System.Predicate<ListString> match = delegate(ListString i)
                {
                    return i.m_strKey == strLanguage;
                };
                strRetString = lsDic.Exists(match) ? lsDic.Find(match).m_strValue : "Code Not Found";

                strRetString = strRetString.Replace("\\r\\n", "\r\n");
            }
            else
            {
                Debug.LogError("strMessageNo ::: " + strMessageNo);
                strRetString = "Code Not Found";
            }
        }
        else
        {
            strRetString = "Language Null";
        }

        return strRetString;
    }

}
