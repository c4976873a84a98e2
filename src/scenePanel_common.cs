/*
 * Keeps a level view's puzzle flags, over[1..21] and overEvent[1..5], in PlayerPrefs under keys
 * made from the current level, the view's Cur_scene and the index. Awake reads them, so the level
 * and Cur_scene must already be set by then. Start then rebuilds which children show from
 * GameInfoDataManager's saved lists, in steps where a later step overrides an earlier one. Flags
 * 15 and 16 raise an event when their value changes.
 */
using UnityEngine;

/// <summary>
/// A level view ("scene1", "scene2", ...): its progress flags, saved per level and scene, and the
/// parts of the view that the puzzles open or close. On Start the saved state comes back: the
/// can-open and don't-open lists, what the puzzles saved under their GuiziName, then the OP states.
/// </summary>
public class scenePanel_common : MonoBehaviour
{
    /// <summary>
    /// This number is part of every key and goes to GameInfoDataManager, so views of one level with
    /// the same number share their saved flags.
    /// </summary>
    public int Cur_scene;

    /// <summary>
    /// Indices 1 to 21 are used; index 0 is never read or written.
    /// </summary>
    private bool[] over = new bool[22];
    private bool[] overEvent = new bool[6];

    public delegate void EventHandler(bool value);
    /// <summary>
    /// Raised only by set, and only when over[15] really changes, with the new value.
    /// </summary>
    public event EventHandler valueChange15;
    public event EventHandler valueChange16;

    /// <summary>
    /// These setters change the flag and may raise an event but don't write PlayerPrefs, so the
    /// next Awake reads back the saved value.
    /// </summary>
    public bool isOver1 { get { return over[1]; } set { set(1, value); } }
    public bool isOver2 { get { return over[2]; } set { set(2, value); } }
    public bool isOver3 { get { return over[3]; } set { set(3, value); } }
    public bool isOver4 { get { return over[4]; } set { set(4, value); } }
    public bool isOver5 { get { return over[5]; } set { set(5, value); } }
    public bool isOver6 { get { return over[6]; } set { set(6, value); } }
    public bool isOver7 { get { return over[7]; } set { set(7, value); } }
    public bool isOver8 { get { return over[8]; } set { set(8, value); } }
    public bool isOver9 { get { return over[9]; } set { set(9, value); } }
    public bool isOver10 { get { return over[10]; } set { set(10, value); } }
    public bool isOver11 { get { return over[11]; } set { set(11, value); } }
    public bool isOver12 { get { return over[12]; } set { set(12, value); } }
    public bool isOver13 { get { return over[13]; } set { set(13, value); } }
    public bool isOver14 { get { return over[14]; } set { set(14, value); } }
    public bool isOver15 { get { return over[15]; } set { set(15, value); } }
    public bool isOver16 { get { return over[16]; } set { set(16, value); } }
    public bool isOver17 { get { return over[17]; } set { set(17, value); } }
    public bool isOver18 { get { return over[18]; } set { set(18, value); } }
    public bool isOver19 { get { return over[19]; } set { set(19, value); } }
    public bool isOver20 { get { return over[20]; } set { set(20, value); } }
    public bool isOver21 { get { return over[21]; } set { set(21, value); } }

    public bool GetOver1() { return over[1]; }
    public bool GetOver2() { return over[2]; }
    public bool GetOver3() { return over[3]; }
    public bool GetOver4() { return over[4]; }
    public bool GetOver5() { return over[5]; }
    public bool GetOver6() { return over[6]; }
    public bool GetOver10() { return over[10]; }
    public bool GetOver11() { return over[11]; }
    public bool GetOver12() { return over[12]; }
    public bool GetOver13() { return over[13]; }
    public bool GetOver14() { return over[14]; }
    public bool GetOver15() { return over[15]; }
    public bool GetOver16() { return over[16]; }
    public bool GetOver17() { return over[17]; }
    public bool GetOver18() { return over[18]; }
    public bool GetOver19() { return over[19]; }
    public bool GetOver20() { return over[20]; }
    public bool GetOver21() { return over[21]; }

    /// <summary>
    /// Each of these sets the flag through change: the event first, then the save as 1.
    /// </summary>
    public void Over1() { change(1, true); }
    public void Over2() { change(2, true); }
    public void Over3() { change(3, true); }
    public void Over4() { change(4, true); }
    public void Over5() { change(5, true); }
    public void Over6() { change(6, true); }
    public void Over7() { change(7, true); }
    public void Over8() { change(8, true); }
    public void Over9() { change(9, true); }
    public void Over10() { change(10, true); }
    public void Over11() { change(11, true); }
    public void Over12() { change(12, true); }
    public void Over13() { change(13, true); }
    public void Over14() { change(14, true); }
    public void Over15() { change(15, true); }
    public void Over16() { change(16, true); }
    public void Over17() { change(17, true); }
    public void Over18() { change(18, true); }
    public void Over19() { change(19, true); }
    public void Over20() { change(20, true); }
    public void Over21() { change(21, true); }

    public bool GetOverEvent1() { return overEvent[1]; }
    public bool GetOverEvent2() { return overEvent[2]; }
    public bool GetOverEvent3() { return overEvent[3]; }
    public bool GetOverEvent4() { return overEvent[4]; }
    public bool GetOverEvent5() { return overEvent[5]; }

    /// <summary>
    /// These flags have no events; the flag and its save are written together.
    /// </summary>
    public void OverEvent1() { overEvent[1] = true; save("_OverEvent", 1, true); }
    public void OverEvent2() { overEvent[2] = true; save("_OverEvent", 2, true); }
    public void OverEvent3() { overEvent[3] = true; save("_OverEvent", 3, true); }
    public void OverEvent4() { overEvent[4] = true; save("_OverEvent", 4, true); }
    public void OverEvent5() { overEvent[5] = true; save("_OverEvent", 5, true); }

    void Awake()
    {
        for (int i = 1; i < 22; i++)
        {
            // A key that was never saved reads as 0, that is false.
            over[i] = PlayerPrefs.GetInt(key("_OverGuiZi", i), 0) == 1;
        }
        for (int i = 1; i < 6; i++)
        {
            overEvent[i] = PlayerPrefs.GetInt(key("_OverEvent", i), 0) == 1;
        }
    }

    void Start()
    {
        // The names are comma-separated and empty entries are skipped, so "a,,b" opens a and b,
        // and an empty list opens nothing.
        foreach (string name in GameInfoDataManager.GetInstance().GetAllCanOpenName(GameManager.cur_level, Cur_scene).Split(','))
        {
            if (name != string.Empty)
            {
                changeOpenGuizi(name);
            }
        }
        // This step runs after the can-open list, so a path in both lists ends hidden.
        foreach (string name in GameInfoDataManager.GetInstance().GetAllDontCanOpenName(GameManager.cur_level, Cur_scene).Split(','))
        {
            if (name != string.Empty)
            {
                changeDontOpenGuizi(name);
            }
        }
        // Inactive children are included, since a finished puzzle may be the object that needs
        // showing.
        baseGuizi[] guizis = GetComponentsInChildren<baseGuizi>(true);
        string[] guiziNames = GameInfoDataManager.GetInstance().GetAllGuiziName(GameManager.cur_level, Cur_scene).Split(',');
        foreach (baseGuizi guizi in guizis)
        {
            // Only objects whose name is in the saved list, by exact match, are handled.
            if (guizi.GuiziName == string.Empty || System.Array.IndexOf(guiziNames, guizi.GuiziName) < 0)
            {
                continue;
            }
            // A saved name means a puzzle finished: its guiziPath part shows again, and a closed
            // state (saved only by Over_close_guiziPath, after guiziPath) hides that part; an
            // object that another puzzle opened under its name shows again.
            bool open = GameInfoDataManager.GetInstance().GetGuiZiState(guizi.GuiziName, Cur_scene);
            // With a guiziPath that part shows whatever the state; without one, the object shows
            // only when its state is open. A closed state then hides Over_close_guiziPath, which
            // may override the part just shown.
            if (guizi.guiziPath != string.Empty)
            {
                changeOpenGuizi(guizi.guiziPath);
            }
            else if (open)
            {
                guizi.gameObject.SetActive(true);
            }
            if (!open && guizi.Over_close_guiziPath != string.Empty)
            {
                changeDontOpenGuizi(guizi.Over_close_guiziPath);
            }
        }
        // This loop runs last, so a saved OP state sets the object's own visibility even where an
        // earlier step changed it.
        foreach (baseGuizi guizi in guizis)
        {
            if (guizi.saveOpenInfoKey != string.Empty)
            {
                guizi.gameObject.SetActive(GameInfoDataManager.GetInstance().GetOPState(guizi.saveOpenInfoKey, guizi.DefaultValue));
            }
        }
    }

    string key(string kind, int index)
    {
        // For level 3, kind "_OverGuiZi", scene 2 and index 15 the key is "L3_OverGuiZi215".
        return "L" + GameManager.cur_level + kind + Cur_scene + index;
    }

    void save(string kind, int index, bool value)
    {
        PlayerPrefs.SetInt(key(kind, index), value ? 1 : 0);
    }

    void set(int index, bool value)
    {
        // The change is taken before the assignment, so setting a flag to its current value raises
        // no event.
        bool changed = over[index] != value;
        over[index] = value;
        if (changed && index == 15 && valueChange15 != null)
        {
            valueChange15(value);
        }
        if (changed && index == 16 && valueChange16 != null)
        {
            valueChange16(value);
        }
    }

    /// <summary>
    /// The value is saved even when it didn't change.
    /// </summary>
    void change(int index, bool value)
    {
        set(index, value);
        save("_OverGuiZi", index, value);
    }

    public void ChangeValueToFlase(int index)
    {
        // Clears the flag and saves 0; for 15 or 16 the event fires if the flag was true.
        change(index, false);
    }

    public void changeOpenGuizi(string path)
    {
        showChild(path, true);
    }

    public void changeDontOpenGuizi(string path)
    {
        showChild(path, false);
    }

    void showChild(string path, bool show)
    {
        // Transform.Find takes a path under this view and also finds inactive children; when
        // nothing is found, the path is logged and nothing changes.
        Transform child = transform.Find(path);
        if (child == null)
        {
            print("没有找到柜子物体--" + path);
            return;
        }
        child.gameObject.SetActive(show);
    }
}
