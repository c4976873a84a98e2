/*
 * Reads item texts from the XML text asset "Data/itemPro" into the static langhuageDire, where
 * each item id maps to three strings. Loading happens in Start and only while the table is empty,
 * so the static getInfo returns an empty string for any id until some instance has started.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;

using UnityEngine.UI;
using System.Xml;

//读取道具配置
public class readItemData : MonoBehaviour
{
    public static readItemData instance;
    public UnityEngine.UI.Text readData;
    public static Dictionary<string, string[]> langhuageDire = new Dictionary<string, string[]>();

    // Use this for initialization
    void Start()
    {
        instance = this;
        if (langhuageDire.Count == 0)
        {
            newRead();
        }
        
    }

    public static string getInfo(string itemID)
    {
        if (!langhuageDire.ContainsKey(itemID))
        {
            return string .Empty;
        }
        // Chinese takes index 0 (the row's third cell), Japanese index 2 (the fifth cell), and any
        // other language index 1 (the fourth cell).
        int colIndex = 0;
        var sl = Application.systemLanguage;
        if (sl == SystemLanguage.Chinese || sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.ChineseTraditional)
        {
            colIndex = 0;
        }
        else if (sl == SystemLanguage.Japanese)
        {
            colIndex = 2;
        }
        else
        {
            colIndex = 1;
        }

        return langhuageDire[itemID][colIndex];
    }
    
    

    void newRead()
    {
        XmlDocument xd = new XmlDocument();
        xd.XmlResolver = null;
        TextAsset t = Resources.Load("Data/itemPro") as TextAsset;
        xd.LoadXml(t.text);

        // The Row list is taken from the first child of the "Sheet1" node under the document's
        // last node.
        XmlNodeList xnlTag = null;
        foreach (XmlNode xn in xd.LastChild.ChildNodes)
        {
            if (xn.Attributes.Count > 0 && xn.Attributes[0].Value == "Sheet1")
            {
                xnlTag = xn.FirstChild.ChildNodes;
            }
        }

        //读取表格
        if (xnlTag != null)
        {
            int n = 0;
            foreach (XmlNode node in xnlTag)//遍历所有子节点
            {
                if (node.Name == "Row")
                {
                    n++;
                    if (n < 1)
                    {
                        continue;
                    }

                    // Cell 0 is the item id and cells 2, 3 and 4 fill the three text slots; cell 1
                    // is not read.
                    if (node.ChildNodes[0] != null && node.ChildNodes[0].ChildNodes[0] != null)
                    {
                        string key = node.ChildNodes[0].ChildNodes[0].InnerText;
                        string info1 = node.ChildNodes[2].ChildNodes[0].InnerText;
                        string info2 = node.ChildNodes[3].ChildNodes[0].InnerText;
                        string info3 = node.ChildNodes[4].ChildNodes[0].InnerText;
                        // An empty id stops the read entirely, leaving later rows unloaded.
                        if (key == string.Empty)
                        {
                            return;
                        }

                        // For a repeated id, the first row is kept and later ones are dropped.
                        if (!langhuageDire.ContainsKey(key))
                        {
                            string[] arr = new string[] { info1, info2, info3 };
                            langhuageDire.Add(key, arr);
                        }
                    }
                }
            }

        }
    }
}
