using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game scene's manager: the bag's item names in order, the selected bag slot, and the level's
/// panels. On Start the bag is refilled from the save and the level's ads start.
/// </summary>
public class gameSceneManager : MonoBehaviour
{
    public static gameSceneManager instance;

    public List<string> itemList = new List<string>();

    private GameObject selectOBJ;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        string saved = GameInfoDataManager.GetInstance().GetInventory() + "," + GameInfoDataManager.GetInstance().GetAllDontDestoryInventory();
        foreach (string itemName in saved.Split(','))
        {
            if (itemName != string.Empty)
            {
                getItem(itemName);
            }
        }
        GameManager.GetInstance().loadOver();
    }

    public void getItem(string itemName)
    {
        itemList.Add(itemName);
        uiManager.instance.addItem(itemName);
    }

    /// <summary>
    /// Saves the item and flies it into the bag; the fly-in ends in getItem(itemName).
    /// </summary>
    public void getItem(Transform item, string itemName, bool dontDestoryItemByLoad = false)
    {
        uiManager.instance.GetItem(item, itemName, dontDestoryItemByLoad);
    }

    public void useItem(string itemName, bool dele)
    {
        if (selectOBJ != null && selectOBJ.name == itemName)
        {
            selectOBJ = null;
        }
        itemList.Remove(itemName);
        uiManager.instance.deleItem(itemName);
    }

    public void onSelectItem(GameObject go)
    {
        selectOBJ = go;
    }

    public GameObject GetSelectOBJ()
    {
        return selectOBJ;
    }

    public GameObject showPanel(string name)
    {
        return PanelManager.GetInstance().Load("game" + GameManager.cur_level + "/scene/", name);
    }

    public void lastPanel(bool destroy)
    {
        PanelManager.GetInstance().lastPanel(destroy);
    }
}
