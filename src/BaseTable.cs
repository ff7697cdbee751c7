/*
 * Keeps a string-keyed Hashtable of game values for each table and stores it in a text file as one
 * DES-encrypted, Base64 line. Load must run first: it gets the file path from
 * CommonFuns.GetTablePath, then decrypts and parses the line, or falls back to WriteDefaultData
 * when the file is missing or empty. Setters and the getters that insert defaults set isUpdated,
 * and Save serializes, encrypts and rewrites the file only while that flag is set. Entries are
 * written as "key : value" pairs joined by " ; ", with colons and semicolons inside the text
 * escaped. Small data classes for orders, boss encounters and key/value pairs follow.
 */
using UnityEngine;
using System.Text;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;


public abstract class BaseTable
{
    /// <summary>
    /// After Load every value is a string read from the file; values set during this session keep
    /// their own type until a save and a reload turn them into strings.
    /// </summary>
    protected Hashtable database = new Hashtable();
    protected string tableName;   // Name of table
    protected bool isUpdated;     // Is database updated ?
    /// <summary>
    /// Stays null until Load runs, so calling Save before Load passes null to File.CreateText,
    /// which throws.
    /// </summary>
    private string filePath = null; // Full path of table file include path and table name

    /// <summary>
    /// Serialize builds this and Save resets it to null afterwards, so the next Serialize starts
    /// with no leading separator.
    /// </summary>
    private string serializedOutput = null;
    private string serializedInput = null;

    protected BaseTable(){}

    // Load data to database
    public virtual void Load()
    {
        if(tableName == null)
        {
            Debug.LogError("Table name not set!");
            return;
        }

        filePath = CommonFuns.GetTablePath(tableName + ".txt");

        database.Clear();

        StreamReader sr = null;
        if(File.Exists(filePath))
        {
            sr = File.OpenText(filePath);

            // An empty file gives a null line; DecryptDES then fails inside its try and returns
            // that null, which leads to WriteDefaultData. A line that is not valid ciphertext
            // comes back unchanged and is parsed as plain text.
            serializedInput = DecryptDES(sr.ReadLine(),keyss);

            if(serializedInput != null && serializedInput != string.Empty)
            {
                Deserialize() ; // Parse the content into database
            }
            else
            {
                // No data in file
                WriteDefaultData() ; // write some default data
            }
        }
        else
        {
            // Create the file
            StreamWriter sw = null;
            sw = File.CreateText(filePath);
            sw.Close();

            // Write default data
            sr = File.OpenText(filePath);
            // The file was just created empty, so this line is null and only the defaults are
            // applied.
            serializedInput = sr.ReadLine();

            WriteDefaultData();
        }

        sr.Close();
    }

    // Write default data for initializtion
    public virtual void WriteDefaultData()
    {
        // Subclasses override this to seed values; setting the flag makes the next Save write the
        // file, which Load itself never does.
        isUpdated = true;
    }

    // Check whether the database contain the key
    public bool HasKey(string key)
    {
        return database.ContainsKey(key);
    }

    // Insert or update a value
    protected void SetValue<T>(string key, T value)
    {
        if(!database.ContainsKey(key))
        {
            database.Add(key, value);
            isUpdated = true;
        }
        else
        {
            string tString = null;
            // The stored value is compared by reference with a null string, so an existing key is
            // overwritten and flagged whenever its current value is not null.
            if (database[key] != tString)
            {
                database[key] = value;
                isUpdated = true;
            }
        }
    }


    ///////////////////////////////////////////////////////////////////////
    // Get Value ...
    public int GetInt(string key)
    {
        if(database.ContainsKey(key))
        {
            // Loaded values are strings, so this parses them: a stored "10001" returns 10001,
            // while text that is not an integer makes Convert.ToInt32 throw.
            return Convert.ToInt32(database[key]);
        }

        return 0; // error, key not exist
    }

    public int GetInt(string key, int defaultValue)
    {
        if(database.ContainsKey(key))
        {
            return Convert.ToInt32(database[key]);
        }
        else // Key not exits
        {
            // A missing key is added with the default and flagged, so the default is stored on the
            // next Save.
            database.Add(key, defaultValue);
            isUpdated = true;
            return defaultValue;
        }
    }


    public string GetValue(string key)
    {
        if(database.ContainsKey(key))
        {
            return database[key].ToString();
        }

        return null;
    }

    public string GetValue(string key, string defaultValue)
    {
        if(database.ContainsKey(key))
        {
            return database[key].ToString();
        }
        else // Key not exits
        {
            database.Add(key, defaultValue);
            isUpdated = true;
            return defaultValue;
        }
    }

    public void DeleteKey(string key)
    {
        if (database.ContainsKey(key))
        {
            database.Remove(key);
            isUpdated = true;
        }
    }

    public void DeleteAll()
    {
        database.Clear();
        isUpdated = true;
    }

    public ulong CreateUniqueID()
    {
        // The counter lives under "CF" and starts at 10000, so the first call returns 10001 and
        // the next returns 10002; it is saved at once so an ID is not handed out again after a
        // restart.
        int uniqueID= this.GetInt("CF", 10000);
        uniqueID++;
        this.SetValue("CF", uniqueID);
        this.Save();

        return (ulong)uniqueID;
    }

    /// <summary>
    /// Returns the live table; edits made through it do not set isUpdated, so Save skips them
    /// unless some other change sets the flag.
    /// </summary>
    public Hashtable GetDatabase()
    {
        return database;
    }

    // Save data to storage
    public void Save()
    {
        if (isUpdated)
        {
            Serialize();

            StreamWriter sw = null;

            // CreateText truncates the file, so it always holds exactly one line, the latest
            // encrypted snapshot.
            sw = File.CreateText(filePath);
            sw.WriteLine(EncryptDES(serializedOutput, keyss));
            sw.Close();

            serializedOutput = null;

            isUpdated = false;
        }
    }

 
    #region Serialize and Deserialize
    // Serialize database 
    void Serialize()
    {
        IDictionaryEnumerator et = database.GetEnumerator();
        while (et.MoveNext())
        {
            if (serializedOutput != null)
            {
                serializedOutput += " ; ";
            }
            // Example: entries a=1 and b=x:y become "a : 1 ; b : x\:y", in the Hashtable's
            // enumeration order.
            serializedOutput += EscapeNonSeperators(et.Key.ToString()) + " : " + EscapeNonSeperators(et.Value.ToString());
        }
    }

    // Parser content of file and store in the database
    void Deserialize()
    {
        // Each entry needs a " : " separator, and keys must be unique because Hashtable.Add throws
        // on a repeated key.
        string[] parameter = serializedInput.Split(new string[] {" ; "}, StringSplitOptions.None);

        foreach (string parameterContent in parameter)
        {
            string[] content = parameterContent.Split(new string[] {" : "}, StringSplitOptions.None);
            database.Add(DeEscapeNonSeperators(content[0]), DeEscapeNonSeperators(content[1]));

            if (content.Length > 2)
            {
                Debug.LogWarning("GameData::Deserialize() parameterContent has " + content.Length + " elements");
            }
        }
    }
    #endregion

    #region Deal with special characters
    string EscapeNonSeperators(string inputToEscape)
    {
        // An escaped colon or semicolon is never surrounded by the spaces the separators carry, so
        // splitting on " : " and " ; " leaves it intact until DeEscapeNonSeperators restores it.
        inputToEscape = inputToEscape.Replace(":", "\\:");
        inputToEscape = inputToEscape.Replace(";", "\\;");
        return inputToEscape;
    }

    string DeEscapeNonSeperators(string inputToDeEscape)
    {
        inputToDeEscape = inputToDeEscape.Replace("\\:", ":");
        inputToDeEscape = inputToDeEscape.Replace("\\;", ";");
        return inputToDeEscape;
    }


  #endregion

    ////////////////////////////////////////////////////////////////////////

    //DES加密密钥需要设置为64位（8个字母）
    public static string keyss = "CHANGEME";

    /// <summary>
    /// Both EncryptDES and DecryptDES use this as the IV, so a file only decrypts with the same
    /// bytes it was written with.
    /// </summary>
    private static byte[] Keys = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
    //默认密钥向量
    public static string EncryptDES(string encryptString, string encryptKey)
    {

        try
        {
            // DES takes an 8-byte key. Encryption uses the first 8 characters and decryption uses
            // the whole key string, so the two match only when the key encodes to exactly 8 bytes.
            byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
            byte[] rgbIV = Keys;
            byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();
            return Convert.ToBase64String(mStream.ToArray());
        }
        catch
        {
            // On any failure, including a null input, the plain input is returned and Save writes
            // it as it is.
            return encryptString;
        }
    }

    //DES解密程序
    //decryptKey解密密钥
    public static string DecryptDES(string decryptString, string decryptKey)
    {
        try
        {
            byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey);
            byte[] rgbIV = Keys;
            byte[] inputByteArray = Convert.FromBase64String(decryptString);
            DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();
            return Encoding.UTF8.GetString(mStream.ToArray());
        }
        catch
        {
            // Returning the input unchanged lets a line that does not decrypt still reach
            // Deserialize as plain text.
            return decryptString;
        }
    }


}










// 支付订单
public class PayOrder
{
    public Currency currency;

    public int amount;

    public PayOrder()
    {

    }
}









// Boss 挑战配置
public class BossEncounter
{
    public int id = 0;
    public int times;
    public BossEncounter(int id, int times)
    {
        this.id = id;
        this.times = times;
    }
}








/// <summary>
/// A key/value string pair; the default constructor sets both fields to empty strings rather than
/// null.
/// </summary>
public class ListString
{
    public string m_strKey;
    public string m_strValue;

    public ListString()
    {
        m_strKey = string.Empty;
        m_strValue = string.Empty;
    }


    public ListString(string strKey, string strValue)
    {
        m_strKey = strKey;
        m_strValue = strValue;
    }

}
