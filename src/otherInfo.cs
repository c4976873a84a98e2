/*
 * Reads the XML text asset "Data/OtherInfo" in Awake, only while the table is still empty, and
 * answers lookups by the current system language. getInfo is static, so it can be called before
 * any instance wakes, but then it finds no region and returns an empty string after a log line.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// Hint texts keyed by region label and then game id, loaded once into a static table shared by all
/// instances.
/// </summary>
public class otherInfo : MonoBehaviour
{
    public static otherInfo instance;

    public static Dictionary<string, Dictionary<string, string>> langhuageDire = new Dictionary<string, Dictionary<string, string>>();

    void Awake()
    {
        instance = this;
        if (langhuageDire.Count == 0)
        {
            newRead();
        }
    }

    public static string getInfo(int gameID)
    {
        string lang = string.Empty;
        var sl = Application.systemLanguage;
        // Chinese variants, Japanese and every other language each map to a fixed region label,
        // and these labels must match the spreadsheet's region column exactly.
        if (sl == SystemLanguage.Chinese || sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.ChineseTraditional)
        {
            lang = "中国";
        }
        else if (sl == SystemLanguage.Japanese)
        {
            lang = "日本";
        }
        else
        {
            lang = "USA";
        }

        if (!langhuageDire.ContainsKey(lang))
        {
            print("当前EXCEl里没有该国家提示，请添加Contury--" + lang);
            return string.Empty;
        }

        // Ids are stored as strings, so gameID 7 is looked up as "7".
        if (!langhuageDire[lang].ContainsKey(string.Empty + gameID))
        {
            print("当前EXCEl里没有该游戏提示，请添加GameID--" + gameID);
            return string.Empty;
        }
        return langhuageDire[lang][string.Empty + gameID];

        
    }
    private void newRead()
    {
        XmlDocument xd = new XmlDocument();
        xd.XmlResolver = null;
        TextAsset t = Resources.Load("Data/OtherInfo") as TextAsset;
        xd.LoadXml(t.text);

        XmlNodeList xnlTag = null;
        // Rows are read from the first child of the "Sheet1" node under the document's last node,
        // and if several nodes match, the last one is used.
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
                    // The first Row is a header and is skipped.
                    if (n == 1)
                    {
                        continue;
                    }

                    if (node.ChildNodes[0] != null && node.ChildNodes[0].ChildNodes[0] != null)
                    {
                        Dictionary<string, string> infoDie = new Dictionary<string, string>();
                        // The first cell is the game id, the second-to-last cell the region label
                        // and the last cell the text.
                        string gameType = node.ChildNodes[0].ChildNodes[0].InnerText;
                        string contury = node.ChildNodes[node.ChildNodes.Count - 2].ChildNodes[0].InnerText;
                        string infotest = node.ChildNodes[node.ChildNodes.Count - 1].ChildNodes[0].InnerText;
                        infoDie.Add(gameType, infotest);
                        // An empty id ends the whole read, not just this row, so rows after a
                        // blank id are never loaded.
                        if (gameType == string.Empty)
                        {
                            return;
                        }

                        // A new region starts from this row's one-entry dictionary; for a known
                        // region a repeated id is overwritten, so the later row wins.
                        if (!langhuageDire.ContainsKey(contury))
                        {
                            langhuageDire.Add(contury, infoDie);
                        }
                        else
                        {
                            if (!langhuageDire[contury].ContainsKey(gameType))
                            {
                                langhuageDire[contury].Add(gameType, infotest);
                            }
                            else
                            {
                                langhuageDire[contury][gameType] = infotest;
                            }
                        }
                    }
                }
            }
            
        }

        
    }

}
