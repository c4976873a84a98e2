/*
 * Keeps puzzle and inventory progress in PlayerPrefs through one lazily created component that
 * survives scene loads. Each kind of state is a set of int flags whose keys join a prefix, the
 * level, often a scene index and an object name. Beside each set sits a comma-joined string
 * listing the names written so far. Writers add the name to that list before setting its flag, and
 * deleLevelData reads each list to find the per-name keys before it deletes the list itself. Most
 * methods read GameManager.cur_level, so their results depend on which level is current when they
 * are called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameInfoDataManager : MonoBehaviour {

    /// <summary>
    /// Flag values written by every Change method in this class; GetItemState reports the inverse
    /// of OPEN_TYPE, while the other readers treat it as true.
    /// </summary>
    private const int OPEN_TYPE = 1;
    private const int NO_OPEN_TYPE = 0;

    /// <summary>
    /// Set on the first GetInstance call; nothing in this class clears it.
    /// </summary>
    private static GameInfoDataManager instance = null;
    private Dictionary<int, ArrayList> data = new Dictionary<int, ArrayList>();
    string[] level7Items = new string[] { "L3_jiez_hi", "L3_RoomKey", "L3_tiekuai", "L3_chuizi", "L3_kong", "L3_man", "L3_tiekuai", "L3_zhuang" };


    public GameInfoDataManager() {
    }

    /// <summary>
    /// On first use, creates a GameObject named GameInfoDataManager carrying this component, and
    /// returns that same instance on every later call; Start marks the object to survive scene
    /// loads, so later scenes keep reaching it through the cached field.
    /// </summary>
    public static GameInfoDataManager GetInstance() {
        if (instance == null) {
            GameObject obj = new GameObject();
            obj.name = "GameInfoDataManager";
            instance = obj.AddComponent(typeof(GameInfoDataManager)) as GameInfoDataManager;
        }

        return instance;
    }


    /// <summary>
    /// Stores key under level in the in-memory dictionary, creating the level's list on first use
    /// and ignoring a key that is already listed; nothing here writes to PlayerPrefs.
    /// </summary>
    public void RegisterDataKey(string key, int level) {
        if (data.ContainsKey(level)) {
            if (!data[level].Contains(key)) {
                data[level].Add(key);
            }
        } else {
            ArrayList list = new ArrayList();
            list.Add(key);
            data.Add(level, list);
        }
    }

    // 道具是不是已经拿走了
    public bool GetItemState(string key) {
        // The key joins the current level with the part of the name after the first underscore, so
        // at level 3 "L3_RoomKey" reads "L3_GetItemRoomKey"; a key that was never written reads 0,
        // which makes this return true.
        int result = (int)GetDataByKey("L" + GameManager.cur_level + "_GetItem" + GetItemIndex(key), "int");
        if (result == OPEN_TYPE) {
            return false;
        }
        else {
            return true;
        }
    }

    public string GetItemIndex(string str) {
        string[] tempName = str.Split('_');
        string result = string.Empty;
        // Takes the second segment, so "a_b_c" gives "b"; a name with no underscore comes back
        // whole, and an empty name gives an empty string.
        if (tempName.Length > 1) {
            result = tempName[1];
        }
        else {
            result = tempName[0];
        }
        return result;
    }

    /// <summary>
    /// Missing keys read as 0 or an empty string, so a key that was never saved cannot be told
    /// apart from a saved 0 or empty value; any other type returns null, which would throw if cast
    /// to int.
    /// </summary>
    public object GetDataByKey(string key, string type = "int") {
        switch (type) {
            case "int":
                return PlayerPrefs.GetInt(key, 0);
            case "string":
                return PlayerPrefs.GetString(key, string.Empty);
            default:
                return null;
        }
    }

    /// <summary>
    /// info must be a boxed int or a string that matches type, or the cast throws
    /// InvalidCastException; an unknown type writes nothing.
    /// </summary>
    public void SaveDataByKey(string key, object info, string type = "int") {
        switch (type) {
            case "int":
                PlayerPrefs.SetInt(key, (int)info);
                break;
            case "string":
                PlayerPrefs.SetString(key, (string)info);
                break;
        }
    }

    /// <summary>
    /// Erases every key this class writes for one level, plus "isPassLevel" and both inventories;
    /// it covers only scene indexes 1 to 5 and slot numbers 1 to 21.
    /// </summary>
    public void deleLevelData(int level) {
        for (int i = 1; i < 22; i++) {
            PlayerPrefs.DeleteKey("L" + level + "_GetItem" + i);
        }

        PlayerPrefs.DeleteKey("isPassLevel" + level);
        PlayerPrefs.DeleteKey("Inventory" + level);

        PlayerPrefs.DeleteKey("DontDestoryInventory" + level);
        for (int i1 = 1; i1 < 6; i1++) {
            for (int j1 = 1; j1 < 22; j1++) {
                // Scene and slot digits are joined with no separator, so scene 2, slot 13 at level
                // 3 gives "L3_OverGuiZi213".
                PlayerPrefs.DeleteKey("L" + level + "_OverGuiZi" + i1 + j1);
                PlayerPrefs.DeleteKey("L" + level + "_GuiZiOpen" + i1 + j1);
                PlayerPrefs.DeleteKey("L" + level + "_OverEvent" + i1 + j1);
            }
            PlayerPrefs.DeleteKey("AllCanOpenName" + i1 + level);
            // The list is read before its own key is deleted further down, because each per-name
            // key can be found only through it; the keys deleted match the "L" + level + scene +
            // name form that ChangeGuiZiState writes.
            string tempGuiziNames1 = GetAllGuiziName(level, i1);
            string[] tempGuizis1 = tempGuiziNames1.Split(',');
            for (int i = 0; i < tempGuizis1.Length; i++) {
                if (tempGuizis1[i] != string.Empty) {
                    PlayerPrefs.DeleteKey("L" + level + i1 + tempGuizis1[i]);
                }
            }
            PlayerPrefs.DeleteKey("GuiziState" + i1 + level);

            // These two lists hold names only, and this class writes no per-name flags for them,
            // so deleting the list key is enough.
            PlayerPrefs.DeleteKey("AllDontCanOpenName" + i1 + level);
            PlayerPrefs.DeleteKey("AllShowOBJName" + i1 + level);

            // The scene's put-item names are read before their list is deleted, and each key
            // carries the scene index as ChangePutItemState writes it.
            string tempPINames = GetAllPutItemName(i1, level);
            string[] tempPItems = tempPINames.Split(',');
            for (int p = 0; p < tempPItems.Length; p++) {
                if (tempPItems[p] != string.Empty) {
                    PlayerPrefs.DeleteKey("L" + level + "PutItemState_" + i1 + tempPItems[p]);
                }
            }
            PlayerPrefs.DeleteKey("AllPutItemName" + i1 + level);
        }


        // The level-wide got-item list follows the same read, delete-each, then delete-list order,
        // with no scene index.
        string tempGINames = GetAllGetItemName(level);
        print(tempGINames);
        string[] tempGItems = tempGINames.Split(',');
        for (int g = 0; g < tempGItems.Length; g++) {
            if (tempGItems[g] != string.Empty) {
                PlayerPrefs.DeleteKey("L" + level + "GetItemState_" + tempGItems[g]);
            }
        }

        PlayerPrefs.DeleteKey("AllGetItemName" + level);

        string tempOps = GetAllOPName(level);
        string[] tempOpsg = tempOps.Split(',');
        for (int op = 0; op < tempOpsg.Length; op++) {
            if (tempOpsg[op] != string.Empty) {
                PlayerPrefs.DeleteKey("L" + level + "OP" + tempOpsg[op]);
            }
        }

        // The OP name list is removed only after its entries have been used to delete each OP
        // flag.
        PlayerPrefs.DeleteKey("allOPState" + level);
    }


    #region ADDOP记录
    /// <summary>
    /// OP flags are kept per level only, with no scene index.
    /// </summary>
    public string GetAllOPName(int level) {
        return PlayerPrefs.GetString("allOPState" + level, string.Empty);
    }
    public void SetAllOPName(int level, string str) {
        PlayerPrefs.SetString("allOPState" + level, str);
    }
    /// <summary>
    /// Appends with a comma, or stores the name alone when the list is empty; the other add methods
    /// follow the same pattern.
    /// </summary>
    void addOpName(string opName) {
        string str = GetAllOPName(GameManager.cur_level);
        if (str != string.Empty) {
            str += "," + opName;
        } else {
            str = opName;
        }
        SetAllOPName(GameManager.cur_level, str);
    }
    public void ChangeOPState(string opName, bool open) {
        // The name is looked up among the list's entries, so a name found inside another listed
        // name is still appended.
        if (System.Array.IndexOf(GetAllOPName(GameManager.cur_level).Split(','), opName) < 0) {
            addOpName(opName);
        }
        // The flag is written on every call, so a later call with open false closes it again.
        if (open) {
            PlayerPrefs.SetInt("L" + GameManager.cur_level + "OP" + opName, OPEN_TYPE);
        } else {
            PlayerPrefs.SetInt("L" + GameManager.cur_level + "OP" + opName, NO_OPEN_TYPE);
        }
    }
    public bool GetOPState(string opName, bool Def) {

        // 3 marks a key never written, so the caller's Def applies. OPEN_TYPE is open; any other value
        // is closed.
        int t = PlayerPrefs.GetInt("L" + GameManager.cur_level + "OP" + opName, 3);
        if (t == OPEN_TYPE) {
            return true;
        }
        else if (t == 3) {
            if (Def) {
                return true;
            } else {
                return false;
            }
           
        } else if(t == NO_OPEN_TYPE) {
            return false;
        } else {
            return false;
        }
    }
    #endregion



    #region 机关显示隐藏管理类
    // 所有会显示隐藏的 机关的个数 或者 一些状态值 用来append 机关名，以便清空
    public string GetAllGuiziName(int level, int cru_scene) {
        // The key is "GuiziState" + scene + level, so scene 2 at level 3 gives "GuiziState23".
        return PlayerPrefs.GetString("GuiziState" + cru_scene + level, string.Empty);
    }
    public void SetAllGuiziName(int level, int cru_scene, string str) {
        PlayerPrefs.SetString("GuiziState" + cru_scene + level, str);
    }
    void addGuiziName(string guiziName, int cru_scene) {
        string str = GetAllGuiziName(GameManager.cur_level, cru_scene);
        if (str != string.Empty) {
            str += "," + guiziName;
        } else {
            str = guiziName;
        }
        SetAllGuiziName(GameManager.cur_level, cru_scene, str);
    }

    /// <summary>
    /// Keyed by level, scene and name, so level 3, scene 2, "door" writes "L32door"; the
    /// exact-entry IndexOf check keeps repeated names out of the list.
    /// </summary>
    public void ChangeGuiZiState(string guiziName, int cru_scene, bool open) {
        if (System.Array.IndexOf(GetAllGuiziName(GameManager.cur_level, cru_scene).Split(','), guiziName) < 0) {
            addGuiziName(guiziName, cru_scene);
        }
        if (open) {
            PlayerPrefs.SetInt("L" + GameManager.cur_level + cru_scene + guiziName, OPEN_TYPE);
        } else {
            PlayerPrefs.SetInt("L" + GameManager.cur_level + cru_scene + guiziName, NO_OPEN_TYPE);
        }
    }

    public bool GetGuiZiState(string guiziName, int cru_scene) {
        // Contains is a substring test on the joined list, so a name that appears only inside a
        // longer listed name passes and then reads its own key, which defaults to closed; a name
        // not listed is reported closed without reading any flag.
        if (!GetAllGuiziName(GameManager.cur_level, cru_scene).Contains(guiziName)) {
            return false;
        }
        int t = PlayerPrefs.GetInt("L" + GameManager.cur_level + cru_scene + guiziName, NO_OPEN_TYPE);
        if (t == OPEN_TYPE) {
            return true;
        } else {
            return false;
        }
    }

    // 所有 会一直隐藏的 机关状态 个数类
    public string GetAllDontCanOpenName(int level, int sceneIndex) {
        return PlayerPrefs.GetString("AllDontCanOpenName" + sceneIndex + level, string.Empty);
    }
    public void SetAllDontCanOpenName(int level, int sceneIndex, string str) {
        PlayerPrefs.SetString("AllDontCanOpenName" + sceneIndex + level, str);
    }
    /// <summary>
    /// Appends without checking for an existing entry, so calling it again with the same name lists
    /// the name twice; addCanOpenName and addAllShowOBJName behave the same way.
    /// </summary>
    public void addDontCanOpenName(string DontCanOpen, int sceneIndex) {
        string str = GetAllDontCanOpenName(GameManager.cur_level, sceneIndex);
        if (str != string.Empty) {
            str += "," + DontCanOpen;
        } else {
            str = DontCanOpen;
        }
        SetAllDontCanOpenName(GameManager.cur_level, sceneIndex, str);
    }

    public string GetAllCanOpenName(int level, int sceneIndex) {
        return PlayerPrefs.GetString("AllCanOpenName" + sceneIndex + level, string.Empty);
    }
    public void SetAllCanOpenName(int level, int sceneIndex, string str) {
        PlayerPrefs.SetString("AllCanOpenName" + sceneIndex + level, str);
    }
    public void addCanOpenName(string DontCanOpen, int sceneIndex) {
        string str = GetAllCanOpenName(GameManager.cur_level, sceneIndex);
        if (str != string.Empty) {
            str += "," + DontCanOpen;
        } else {
            str = DontCanOpen;
        }
        SetAllCanOpenName(GameManager.cur_level, sceneIndex, str);
    }

    //--------------显示物体与机关
    public string GetAllShowOBJName(int level, int sceneIndex) {
        return PlayerPrefs.GetString("AllShowOBJName" + sceneIndex + level, string.Empty);
    }
    public void SetAllShowOBJName(int level, int sceneIndex, string str) {
        PlayerPrefs.SetString("AllShowOBJName" + sceneIndex + level, str);
    }
    public void addAllShowOBJName(string ShowOBJName, int sceneIndex) {
        string str = GetAllShowOBJName(GameManager.cur_level, sceneIndex);
        if (str != string.Empty) {
            str += "," + ShowOBJName;
        } else {
            str = ShowOBJName;
        }
        SetAllShowOBJName(GameManager.cur_level, sceneIndex, str);
    }

    /// <summary>
    /// 10000 stands for the current level; any other value is used as given, which lets
    /// deleLevelData read another level's list.
    /// </summary>
    public string GetAllPutItemName(int sceneIndex, int level = 10000) {
        if (level == 10000) {
            level = GameManager.cur_level;
        }
        return PlayerPrefs.GetString("AllPutItemName" + sceneIndex + level, string.Empty);
    }
    public void SetAllPutItemName(string str, int sceneIndex, int level = 10000) {
        if (level == 10000) {
            level = GameManager.cur_level;
        }
        PlayerPrefs.SetString("AllPutItemName" + sceneIndex + level, str);
    }
    void addPutItemName(string ItemName, int sceneIndex) {

        string str = GetAllPutItemName(sceneIndex);
        if (str != string.Empty) {
            str += "," + ItemName;
        } else {
            str = ItemName;
        }
        SetAllPutItemName(str, sceneIndex);
    }
    /// <summary>
    /// The key is "L" + level + "PutItemState_" + scene + name, the same form deleLevelData deletes
    /// for each listed name.
    /// </summary>
    public void ChangePutItemState(string ItemName, int sceneIndex, bool isPut) {
        if (System.Array.IndexOf(GetAllPutItemName(sceneIndex).Split(','), ItemName) < 0) {
            addPutItemName(ItemName, sceneIndex);
        }
        if (isPut) {
            PlayerPrefs.SetInt("L" + GameManager.cur_level + "PutItemState_" + sceneIndex + ItemName, OPEN_TYPE);
        } else {
            PlayerPrefs.SetInt("L" + GameManager.cur_level + "PutItemState_" + sceneIndex + ItemName, NO_OPEN_TYPE);
        }
    }


    public bool GetPutItemState(string ItemName, int sceneIndex) {
        // Uses the same substring pre-check as GetGuiZiState.
        if (!GetAllPutItemName(sceneIndex).Contains(ItemName)) {
            return false;
        }
        int t = PlayerPrefs.GetInt("L" + GameManager.cur_level + "PutItemState_" + sceneIndex + ItemName, NO_OPEN_TYPE);
        if (t == OPEN_TYPE) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Uses the same 10000 sentinel as the put-item list; got-item names are kept per level only.
    /// </summary>
    public string GetAllGetItemName(int level = 10000) {
        if (level == 10000) {
            level = GameManager.cur_level;
        }
        return PlayerPrefs.GetString("AllGetItemName" + level, string.Empty);
    }
    public void SetAllGetItemName(string str, int level = 10000) {
        if (level == 10000) {
            level = GameManager.cur_level;
        }
        PlayerPrefs.SetString("AllGetItemName" + level, str);
    }
    void addGetItemName(string itemName) {
        string str = GetAllGetItemName();
        if (str != string.Empty) {
            str += "," + itemName;
        } else {
            str = itemName;
        }
        SetAllGetItemName(str);
    }
    /// <summary>
    /// The name is listed even when isGet is false, but only true writes a flag, so this call never
    /// turns a flag that is already set back off.
    /// </summary>
    public void ChangeGetItemState(string ItemName, bool isGet) {
        if (System.Array.IndexOf(GetAllGetItemName().Split(','), ItemName) < 0) {
            addGetItemName(ItemName);
        }
        if (isGet) {
            PlayerPrefs.SetInt("L" + GameManager.cur_level + "GetItemState_" + ItemName, OPEN_TYPE);
        }
    }
    public bool GetGetItemState(string ItemName) {
        if (!GetAllGetItemName().Contains(ItemName)) {
            return false;
        }
        int t = PlayerPrefs.GetInt("L" + GameManager.cur_level + "GetItemState_" + ItemName, NO_OPEN_TYPE);
        if (t == OPEN_TYPE) {
            return true;
        } else {
            return false;
        }
    }

    #endregion

    #region 存储物品
    /// <summary>
    /// 物品
    /// </summary>
    public void saveInventory(string itemName) {
        // Appends to the current level's comma list without removing duplicates, so an item saved
        // twice is listed twice.
        string tempItems1 = GetInventory();
        if (tempItems1 != string.Empty) {
            tempItems1 += "," + itemName;
        } else {
            tempItems1 = itemName;
        }
        PlayerPrefs.SetString("Inventory" + GameManager.cur_level, tempItems1);
    }
    public string GetInventory() {
        return PlayerPrefs.GetString("Inventory" + GameManager.cur_level, string.Empty);
    }
    /// <summary>
    /// Reports success by comparing the list before and after deleData and writes it back only when
    /// it changed; deleData drops every matching entry at once.
    /// </summary>
    bool deleInventory(string itemName) {
        string oldDatas = GetInventory();
        string newDatas = deleData(oldDatas, itemName);
        if (oldDatas != newDatas) {
            PlayerPrefs.SetString("Inventory" + GameManager.cur_level, newDatas);
            return true;
        }
        return false;
    }
    public bool useInventory(string itemName) {
        if (deleInventory(itemName)) {
            return true;
        }
        return false;
    }
    #endregion

    #region 存储不销毁物品
    /// <summary>
    /// 不销毁物品
    /// </summary>
    public void saveDontDestoryInventory(string itemName) {
        // The 1000 argument maps to the current level, and the result is written back under that
        // same level.
        string tempItems1 = GetDontDestoryInventory(1000);
        if (tempItems1 != string.Empty) {
            tempItems1 += "," + itemName;
        } else {
            tempItems1 = itemName;
        }
        PlayerPrefs.SetString("DontDestoryInventory" + GameManager.cur_level, tempItems1);
    }
    public bool deleDontDestoryInventory(int level, string itemName) {
        string oldDatas = GetDontDestoryInventory(level);
        string newDatas = deleData(oldDatas, itemName);
        if (oldDatas != newDatas) {
            PlayerPrefs.SetString("DontDestoryInventory" + level, newDatas);
            return true;
        }
        return false;
    }
    public bool useDontDestoryInventory(string itemName) {
        // Searches levels 1 to Max_level in order and removes the item from the first level whose
        // list changes, even when that is not the current level.
        for (int i = 0; i < GameManager.Max_level; i++) {
            if (deleDontDestoryInventory(i + 1, itemName)) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Here 1000, not the 10000 used by the other getters, means the current level.
    /// </summary>
    public string GetDontDestoryInventory(int level = 1000) {
        if (level == 1000) {
            level = GameManager.cur_level;
        }
        return PlayerPrefs.GetString("DontDestoryInventory" + level, string.Empty);
    }

    /// <summary>
    /// Removes every entry equal to seleData and rejoins the rest with commas: removing "a" from
    /// "a,b,a,c" gives "b,c", and removing the only entry gives an empty string.
    /// </summary>
    public string deleData(string oldData, string seleData) {
        string[] tempD = oldData.Split(',');
        string newDatas = string.Empty;
        ArrayList a = new ArrayList();
        for (int i = 0; i < tempD.Length; i++) {
            if (tempD[i] != seleData) {
                a.Add(tempD[i]);
            }
        }
        for (int i = 0; i < a.Count; i++) {
            if (newDatas == string.Empty) {
                newDatas = (string)a[i];
            } else {
                newDatas += "," + (string)a[i];
            }
        }
        return newDatas;
    }

    /// <summary>
    /// Joins every level's list in level order and skips empty ones, so no stray commas appear
    /// between them.
    /// </summary>
    public string GetAllDontDestoryInventory() {
        string datas = string.Empty;
        for (int i = 0; i < GameManager.Max_level; i++) {
            string data = PlayerPrefs.GetString("DontDestoryInventory" + ( i + 1), string.Empty);
            if (data == string.Empty) {
                continue;
            }
            if (datas == string.Empty) {
                datas = data;
            } else {
                datas += "," + data;
            }
        }
        return datas;
    }



    // Use this for initialization

    void Start() {
        // Keeps the singleton's GameObject alive across scene loads, so the static instance stays
        // usable.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update() {

    }
    #endregion
}
