/*
 * Holds four slots. Each slot is a button under btn_root plus a group with the same name under
 * itemRoot, and items can be placed into a slot and taken back out. Slot contents are saved to
 * PlayerPrefs under a key built from GameManager.cur_level, the parent object's name and the slot
 * number, and Start re-shows the saved child in each slot. Clicking a filled slot returns its item
 * to the bag and deletes the key; clicking an empty slot places the selected item. Once slots 1 to
 * 4 hold item1 to item4 in order, onOpen runs, either at once or after a 0.5 second timer.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using cn.sharesdk.unity3d;
using DG.Tweening.Plugins.Options;
/// <summary>
/// 放入的物体按关卡保存，可以再取回
/// </summary>
public class putItem_op_canGet : baseGuizi
{
    /// <summary>
    /// The slot groups under itemRoot are named 1 to 4, the same as the buttons, and each group
    /// holds one child per item that can be placed.
    /// </summary>
    Transform click_btn1; Transform itemRoot;
    Transform click_btn2;
    Transform click_btn3;
    Transform click_btn4;
    [Tooltip("使用道具的名字")]
    public string useItems;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具, isOver;
    public bool animPut;
    public string item1;
    public string item2;
    public string item3;
    public string item4;
      
    void Start()
    {
        itemRoot = transform.Find("itemRoot");
        click_btn1 = transform.Find("btn_root/1");
        click_btn2 = transform.Find("btn_root/2");
        click_btn3 = transform.Find("btn_root/3");
        click_btn4 = transform.Find("btn_root/4");

        NewEventInterface.AddOnEvent(click_btn1, Click);
        NewEventInterface.AddOnEvent(click_btn2, Click);
        NewEventInterface.AddOnEvent(click_btn3, Click);
        NewEventInterface.AddOnEvent(click_btn4, Click);
        GetOBJ();
        if (CallObj == null)
        {
            Debug.LogWarning("请添加场景");
            return;
        }

        // i runs from 1 to 4. With cur_level "3" and a parent named "shelf", slot 2 is read from
        // key "3shelf2", and the saved item name becomes the child path "2/itemname".
        for (int i = 1; i < 5; i++)
        {
            string savedItem = PlayerPrefs.GetString(GameManager.cur_level + transform.parent.name + i,string.Empty);
            if(savedItem!=string.Empty)
                itemRoot.Find(i+"/"+savedItem).gameObject.SetActive(true);
        }
    }
    bool canUseItem()
    {
        Transform tr = PanelManager.GetInstance().GetPanel(checkTrans1);
        if (getbool(tr, checkbool1))
        {
            return false;
        }
        return true;
    }
    public delegate void EventHandler();
    public event EventHandler cantOPEvent;

    /// <summary>
    /// Returns the first active child of the slot group named like the clicked button, or null when
    /// that slot is empty; this only works if button names and group names match.
    /// </summary>
    Transform hasItem(Transform tr)
    {
        for(int i=0;i<itemRoot.Find(tr.name).childCount;i++)
        {
            if ( itemRoot.Find(tr.name).GetChild(i).gameObject.activeSelf)
                return itemRoot.Find(tr.name).GetChild(i);
        }
        return null;
    }
    void Click(Transform tr)
    {
        if (isOver)
            return;
        Transform placed = hasItem(tr);
        print(11);
        // Taking an item back skips GetCanOp and the useItems check, so any placed item can be
        // removed unless isOver is already set.
        if(placed!=null)
        { 
            gameSceneManager.instance.getItem(null,placed.name);
            placed.gameObject.SetActive(false);
            // tr.name is the slot number, so this deletes the same key that Start reads and
            // placement writes.
            PlayerPrefs.DeleteKey(GameManager.cur_level + transform.parent.name + tr.name);
        }
        else
        { 
            GameObject go = gameSceneManager.instance.GetSelectOBJ();
            if (go != null && useItems.Contains(go.name))
            {
                if (!GetCanOp())
                {
                    if (cantOPEvent != null)
                        cantOPEvent();
                    return;
                }
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                itemRoot.Find(tr.name+"/" + go.name).gameObject.SetActive(true);
                // The slot is saved as soon as the item is shown, before the scene message and the
                // completion check, so Start will restore it on the next load.
                PlayerPrefs.SetString(GameManager.cur_level + transform.parent.name + tr.name, go.name);
                if (animPut && itemRoot.Find(tr.name + "/" + go.name).GetComponent<Image>() != null)
                {
                    itemRoot.Find(tr.name+"/" + go.name).GetComponent<Image>().DOFade(0, 0);
                    itemRoot.Find(tr.name+"/" + go.name).DOScale(0, 0);
                    itemRoot.Find(tr.name+"/" + go.name).DOScale(1, 0.3f).SetEase(Ease.OutBack);
                    itemRoot.Find(tr.name+"/" + go.name).GetComponent<Image>().DOFade(1, 0.3f);
                }
                if (callUseItemMethod != string.Empty)
                {
                    CallObj.gameObject.SendMessage(callUseItemMethod, go.name);
                }
                if (CallObj == null && CallObjName != string.Empty)
                {
                    Debug.LogWarning("请添加场景");
                    return;
                }
                GameInfoDataManager.GetInstance().ChangePutItemState(go.name, CallObj.GetComponent<scenePanel_common>().Cur_scene, true);
                // Any item in useItems fits any slot, but this check passes only for the exact
                // arrangement. For example, if item1 is "a" and "a" is placed in slot 2, then 1/a
                // stays inactive and nothing opens.
                if (checkIsOk())
                {
                    if (animPut)
                    {
                        timerManager.GetInstance().addTimer(0.5f, over);
                    }
                    else
                    {
                        onOpen();
                        isOver = true;
                    }
                }
                if (不销毁道具 == false)
                {
                    gameSceneManager.instance.useItem(go.name, true);
                }


            }
            else
            {
                if (clickEvent != null)
                    clickEvent();
            }
            
        }
    }
    void over(int ID, object obj)
    {
        onOpen();
        isOver = true;
    }
    /// <summary>
    /// Each itemN must name an existing child under group N, because the result of each Find is
    /// used directly.
    /// </summary>
    bool checkIsOk()
    {
        if(itemRoot.Find ("1/"+item1).gameObject.activeSelf&& itemRoot.Find("2/" + item2).gameObject.activeSelf&& itemRoot.Find("3/" + item3).gameObject.activeSelf && itemRoot.Find("4/" + item4).gameObject.activeSelf)
        {
            return true;
        }
        return false;
    }
    public event EventHandler clickEvent;


}
