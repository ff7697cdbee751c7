/*
 * Merges the shipped message table with the player's save file when constructed. It reads the
 * saved messages, writes each table message whose type-and-id key is not yet saved to the file,
 * and then keeps only the unclaimed ones in messageList. Because saved rows win the match, a
 * message keeps the text it had when first posted even if the table later changes. Saved
 * attributes are decrypted on read. AddXmlData and UpdateData both address a record by the same
 * Uid key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// The messages of the message box. Every message ever posted is kept in Message.xml (XmlUtility
/// save file, values encrypted); the messages of Xml/MessageConfig are posted on first sight.
/// messageList holds the messages whose reward has not been taken yet.
/// </summary>
public class MessageConfig
{
    /// <summary>
    /// Filled only by the constructor. Setting isGet on an entry and calling UpdateData writes the
    /// flag to the file but leaves the entry in this list.
    /// </summary>
    public List<MessageBox> messageList = new List<MessageBox>();

    private string filePath;

    public MessageConfig()
    {
        filePath = XmlUtility.GetLocalFilePath("Message.xml");
        List<MessageBox> saved = LoadSaved();
        foreach (MessageBox box in LoadTable())
        {
            // Matching is by Uid alone, so a table row whose type and id already appear in the
            // save is skipped even if its text differs.
            if (saved.Find(o => Uid(o) == Uid(box)) == null)
            {
                // A newcomer is written to the file at once and added to saved, so the loop below
                // puts it in messageList with isGet false.
                AddXmlData(box);
                saved.Add(box);
            }
        }
        foreach (MessageBox box in saved)
        {
            if (!box.isGet)
            {
                messageList.Add(box);
            }
        }
    }

    // Ids are unique within a type only, so the save key holds both.
    private static ulong Uid(MessageBox box)
    {
        // Example: type 2 with id 37 gives 2 * 100000 + 37 = 200037. Keys stay distinct only while
        // ids are between 0 and 99999.
        return (ulong)((int)box.type * 100000 + box.id);
    }

    private List<MessageBox> LoadTable()
    {
        List<MessageBox> list = new List<MessageBox>();
        XmlDocument xmlDoc = new XmlDocument();
        TextAsset textAsset = Resources.Load("Xml/MessageConfig") as TextAsset;
        xmlDoc.LoadXml(textAsset.text);
        foreach (XmlNode node in xmlDoc.SelectSingleNode("MessageConfig").ChildNodes)
        {
            XmlElement element = node as XmlElement;
            if (element == null)
            {
                continue;
            }
            MessageBox box = new MessageBox();
            box.id = int.Parse(element.GetAttribute("Id"));
            // The table names the type by its enum member name (Enum.Parse, case-sensitive), while
            // the save stores its integer value.
            box.type = (MessageBoxType)System.Enum.Parse(typeof(MessageBoxType), element.GetAttribute("Type"));
            box.isGet = false;
            foreach (XmlNode child in element.ChildNodes)
            {
                XmlElement item = child as XmlElement;
                if (item == null)
                {
                    continue;
                }
                // Child elements with other names are ignored, and a repeated name keeps the text
                // of its last occurrence.
                switch (item.Name)
                {
                    case "Content_ChiJ": box.content_chij = item.InnerText; break;
                    case "Content_ChiF": box.content_chif = item.InnerText; break;
                    case "Content_Eng": box.content_eng = item.InnerText; break;
                    case "Content_Jap": box.content_jap = item.InnerText; break;
                    case "Content_Kor": box.content_kor = item.InnerText; break;
                    case "Reward_ChiJ": box.reward_chij = item.InnerText; break;
                    case "Reward_ChiF": box.reward_chif = item.InnerText; break;
                    case "Reward_Eng": box.reward_eng = item.InnerText; break;
                    case "Reward_Jap": box.reward_jap = item.InnerText; break;
                    case "Reward_Kor": box.reward_kor = item.InnerText; break;
                }
            }
            // Languages the table leaves out show the ChiJ text.
            box.content_chif = box.content_chif ?? box.content_chij;
            box.content_eng = box.content_eng ?? box.content_chij;
            box.content_jap = box.content_jap ?? box.content_chij;
            box.content_kor = box.content_kor ?? box.content_chij;
            box.reward_chif = box.reward_chif ?? box.reward_chij;
            box.reward_eng = box.reward_eng ?? box.reward_chij;
            box.reward_jap = box.reward_jap ?? box.reward_chij;
            box.reward_kor = box.reward_kor ?? box.reward_chij;
            list.Add(box);
        }
        return list;
    }

    private List<MessageBox> LoadSaved()
    {
        List<MessageBox> list = new List<MessageBox>();
        // With no save file yet, the list is empty and every table message counts as new.
        if (!File.Exists(filePath))
        {
            return list;
        }
        foreach (XmlElement node in XmlUtility.GetItemFromXml(filePath))
        {
            MessageBox box = new MessageBox();
            box.id = int.Parse(Read(node, "Id"));
            // Type is read back as an integer, the form AddXmlData stores.
            box.type = (MessageBoxType)int.Parse(Read(node, "Type"));
            // IsGet is stored as 1 or 0; any other decrypted text reads as unclaimed.
            box.isGet = Read(node, "IsGet") == "1";
            box.content_chij = Read(node, "Content_ChiJ");
            box.content_chif = Read(node, "Content_ChiF");
            box.content_eng = Read(node, "Content_Eng");
            box.content_jap = Read(node, "Content_Jap");
            box.content_kor = Read(node, "Content_Kor");
            box.reward_chij = Read(node, "Reward_ChiJ");
            box.reward_chif = Read(node, "Reward_ChiF");
            box.reward_eng = Read(node, "Reward_Eng");
            box.reward_jap = Read(node, "Reward_Jap");
            box.reward_kor = Read(node, "Reward_Kor");
            list.Add(box);
        }
        return list;
    }

    private static string Read(XmlElement node, string name)
    {
        // Every saved attribute passes through BaseTable.DecryptDES with BaseTable.keyss before
        // use, so Id and Type must decrypt to integer text or the constructor throws.
        return BaseTable.DecryptDES(node.GetAttribute(name), BaseTable.keyss);
    }

    /// <summary>
    /// Saves a newly posted message.
    /// </summary>
    public void AddXmlData(MessageBox box)
    {
        Hashtable table = new Hashtable();
        // Uid is the record key that UpdateData later passes to XmlUtility to find this entry.
        table.Add("Uid", Uid(box));
        table.Add("Id", box.id);
        table.Add("Type", (int)box.type);
        table.Add("IsGet", box.isGet ? 1 : 0);
        // Null texts are written as empty strings, so the file always holds every attribute that
        // LoadSaved reads.
        table.Add("Content_ChiJ", box.content_chij ?? string.Empty);
        table.Add("Content_ChiF", box.content_chif ?? string.Empty);
        table.Add("Content_Eng", box.content_eng ?? string.Empty);
        table.Add("Content_Jap", box.content_jap ?? string.Empty);
        table.Add("Content_Kor", box.content_kor ?? string.Empty);
        table.Add("Reward_ChiJ", box.reward_chij ?? string.Empty);
        table.Add("Reward_ChiF", box.reward_chif ?? string.Empty);
        table.Add("Reward_Eng", box.reward_eng ?? string.Empty);
        table.Add("Reward_Jap", box.reward_jap ?? string.Empty);
        table.Add("Reward_Kor", box.reward_kor ?? string.Empty);
        XmlUtility.AddAttrToItem(filePath, table);
    }

    /// <summary>
    /// Saves whether the message's reward has been taken.
    /// </summary>
    public void UpdateData(MessageBox box)
    {
        Hashtable table = new Hashtable();
        table.Add("IsGet", box.isGet ? 1 : 0);
        // Only IsGet is rewritten; the stored texts, Id and Type stay as they were first saved.
        XmlUtility.UpdateAttrToItem(filePath, Uid(box), table);
    }
}
